/*
 * Serializable holder for one column's SortDataType, exposed through SortType.
 */
namespace Coefficient.Onyx
{
	using System;

	[Serializable]
	public class ColumnHeaderDetails
	{
		public SortDataType SortType
		{
			get
			{
				return this.memberSortType;
			}
			set
			{
				this.memberSortType = value;
			}
		}

		private SortDataType memberSortType;
	}
}
