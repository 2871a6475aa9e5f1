using System.Collections.Generic;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Builds the rows of one table, keyed by their id.
	/// </summary>
	public interface ITableBuilder {
		Dictionary<int, TableBase> build();
	}
}
