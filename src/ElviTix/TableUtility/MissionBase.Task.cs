namespace ElviTix.TableUtility
{
	/// <summary>
	/// The mission row's conditions read through the task data.
	/// </summary>
	public partial class MissionBase
	{
		// The two sides of the complete condition (what is counted and what is asked for), read
		// through the task data.
		public com.elvitix.core.expression.EpsTree[] stTaskClmDemand
		{
			get
			{
				com.elvitix.core.expression.EpsTree eps = com.elvitix.core.expression.EpsTree.EpsHelper.GetExpression(complish);
				if (eps == null)
				{
					return new com.elvitix.core.expression.EpsTree[0];
				}
				eps.UseReference(TaskDataProvider.Instance);
				return eps.Children;
			}
		}
	}
}
