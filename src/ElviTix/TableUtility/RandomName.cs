/*
 * Reads a name row into three texts: two given names from columns 1 and 2 and a last name from
 * column 3. Literal backslash-n is turned into line breaks.
 */
using System;

namespace ElviTix.TableUtility
{

	public class RandomName : TableBase
	{
		string firstName;
		public string FirstName { get { return this.firstName; } }

		string middleName;
		public string MiddleName { get { return this.middleName; } }

		/// <summary>Given names: first for men, middle for women.</summary>
		public string manName { get { return FirstName; } }
		public string femanName { get { return MiddleName; } }

		/// <summary>
		/// lastName is a public field, so LastName returns any value assigned after init.
		/// </summary>
		public string lastName;
		public string LastName { get { return this.lastName; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			this.firstName = columns[1];
			this.firstName = this.firstName.Replace("\\n", "\n");
			this.middleName = columns[2];
			this.middleName = this.middleName.Replace("\\n", "\n");
			this.lastName = columns[3];
			this.lastName = this.lastName.Replace("\\n", "\n");
		}

	}
}
