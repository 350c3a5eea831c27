/*
 * Attribute, at most one per class or struct, holding display options for a collection of that
 * type: an image namespace path, column reordering, column sorting with a default sorted column,
 * and product folder and XML file names. Several options pair their value with an internal flag
 * that the property setter raises. Code in the same assembly can then tell an explicitly given
 * value from the field's default, such as a DefaultSortedColumnIndex of 0 that was set versus one
 * left unset.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
	public class CollectionOptionsAttribute : Attribute
	{
		#region | Constructors |

		public CollectionOptionsAttribute() { }

		/// <summary>
		/// Lets the image path be given positionally; the other options are only set through named
		/// arguments.
		/// </summary>
		public CollectionOptionsAttribute(String imageNamespacePath)
		{
			this.memberImageNamespacePath = imageNamespacePath;
		}

		#endregion

		#region | Private Members used to pass values through to Attributes |

		String memberImageNamespacePath;
		bool memberAllowColumnReorder = true;
		/// <summary>
		/// True once AllowColumnReorder has been assigned, even if it was assigned the default
		/// true.
		/// </summary>
		internal Boolean allowColumnReorderSet = false;
		String memberProductFolder;
		String memberXmlFile;
		/// <summary>
		/// NoSorting is what ColumnSortingOptions reports when it is never assigned, and
		/// columnSortingOptionsSet stays false in that case.
		/// </summary>
		ColumnSortingOptions memberColumnSortingOptions = ColumnSortingOptions.NoSorting;
		internal Boolean columnSortingOptionsSet = false;
		SortOrder memberDefaultSortedColumnOrder;
		internal bool defaultSortedColumnOrderSet = false;
		int memberDefaultSortedColumnIndex;
		internal bool defaultSortedColumnIndexSet = false;

		#endregion

		#region | Public Accessors for Attributes |

		[Category("Appearance"),
		DefaultValue(null),
		Description("The namespace path of the image to use for when representing this item in a list using the ObjectCollectionEditorControl"),
		Browsable(true)]
		public String ImageNamespacePath
		{
			get
			{
				return memberImageNamespacePath;
			}
			set
			{
				memberImageNamespacePath = value;
			}
		}

		public bool AllowColumnReorder
		{
			get
			{
				return memberAllowColumnReorder;
			}
			set
			{
				memberAllowColumnReorder = value;
				this.allowColumnReorderSet = true;
			}
		}
		
		public String ProductFolder
		{
			get
			{
				return memberProductFolder;
			}
			set
			{
				memberProductFolder = value;
			}
		}
		
		public String XmlFile
		{
			get
			{
				return memberXmlFile;
			}
			set
			{
				memberXmlFile = value;
			}
		}
		
		public ColumnSortingOptions ColumnSortingOptions
		{
			get
			{
				return memberColumnSortingOptions;
			}
			set
			{
				memberColumnSortingOptions = value;
				this.columnSortingOptionsSet = true;
			}
		}
		
		public SortOrder DefaultSortedColumnOrder
		{
			get
			{
				return memberDefaultSortedColumnOrder;
			}
			set
			{
				memberDefaultSortedColumnOrder = value;
				this.defaultSortedColumnOrderSet = true;
			}
		}
		
		public Int32 DefaultSortedColumnIndex
		{
			get
			{
				return memberDefaultSortedColumnIndex;
			}
			set
			{
				memberDefaultSortedColumnIndex = value;
				this.defaultSortedColumnIndexSet = true;
			}
		}
		#endregion
	}
}
