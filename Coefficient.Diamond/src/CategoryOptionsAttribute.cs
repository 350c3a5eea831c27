/*
 * Attribute that a class can carry several times, each instance naming one category together with
 * a sort order and whether to show a group box. It only stores these three values; the constructor
 * fills all of them, with showGroupBox defaulting to true and sortOrder to 0, and the setters let
 * named arguments replace them.
 */
using System;

namespace Coefficient.Diamond
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class CategoryOptionsAttribute : Attribute
	{
		#region | Constructors |

		public CategoryOptionsAttribute(String category, bool showGroupBox = true, int sortOrder = 0)
		{
			this.memberShowGroupBox = showGroupBox;
			this.memberSortOrder = sortOrder;
			this.memberCategory = category;
		}

		#endregion

		#region | Private Members used to pass values through to Attributes |

		String memberCategory;
		Int32 memberSortOrder;
		bool memberShowGroupBox = true;

		#endregion

		#region | Public Accessors for Attributes |

		public String Category
		{
			get
			{
				return memberCategory;
			}
			set
			{
				memberCategory = value;
			}
		}
		
		public Int32 SortOrder
		{
			get
			{
				return memberSortOrder;
			}
			set
			{
				memberSortOrder = value;
			}
		}
		
		
		public bool ShowGroupBox
		{
			get
			{
				return this.memberShowGroupBox;
			}
			set
			{
				memberShowGroupBox = value;
			}
		}

		#endregion
	}
}
