/*
 * Attribute for one field or property describing the file dialog used to pick its value: title,
 * filter, open or save mode, multiselect, file-existence checking, extension handling and whether
 * the text box is enabled. The filter can come either from a free Filter string or from
 * CommonFilter flags, which the static GetCommonFilter turns into dialog filter text.
 * CheckFileExists and AddExtension pair their value with an internal flag raised by the setter, so
 * assembly code can tell an explicit setting from the default.
 */
using System;
using System.Collections.Generic;

namespace Coefficient.Diamond
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false)]
	public class FileDialogAttribute : Attribute
	{
		#region | Constructors |

		public FileDialogAttribute() { }

		/// <summary>
		/// Sets Title and CommonFilter through their properties; a null title here replaces the
		/// default prompt text.
		/// </summary>
		public FileDialogAttribute(String title, CommonFilter commonFilter)
		{
			this.Title = title;
			this.CommonFilter = commonFilter;

		}

		#endregion

		#region | Private Members used to pass values through to Attributes |

		String memberTitle = "Please select a file";
		CommonFilter memberCommonFilter;
		String memberFilter;
		bool memberIsSaveDialog;
		bool memberTextBoxEnabled = true;
		bool memberMultiselect;
		bool memberCheckFileExists = true;
		/// <summary>
		/// True only after CheckFileExists is assigned, including an assignment of the default
		/// true.
		/// </summary>
		internal bool checkFileExistsSet = false;
		bool memberAddExtension;
		/// <summary>
		/// True only after AddExtension is assigned, so an explicit false can be told apart from
		/// the default false.
		/// </summary>
		internal bool addExtensionSet = false;
		String memberDefaultExtension;

		#endregion

		#region | Public Properties |

		public String Title
		{
			get
			{
				return memberTitle;
			}
			set
			{
				memberTitle = value;
			}
		}
		
		public CommonFilter CommonFilter
		{
			get
			{
				return memberCommonFilter;
			}
			set
			{
				memberCommonFilter = value;
			}
		}
		
		public String Filter
		{
			get
			{
				return memberFilter;
			}
			set
			{
				memberFilter = value;
			}
		}
		
		public bool IsSaveDialog
		{
			get
			{
				return memberIsSaveDialog;
			}
			set
			{
				memberIsSaveDialog = value;
			}
		}

		public bool TextBoxEnabled
		{
			get
			{
				return memberTextBoxEnabled;
			}
			set
			{
				memberTextBoxEnabled = value;
			}
		}

		public bool Multiselect
		{
			get
			{
				return memberMultiselect;
			}
			set
			{
				memberMultiselect = value;
			}
		}

		public bool CheckFileExists
		{
			get
			{
				return memberCheckFileExists;
			}
			set
			{
				memberCheckFileExists = value;
				checkFileExistsSet = true;
			}
		}

		public bool AddExtension
		{
			get
			{
				return memberAddExtension;
			}
			set
			{
				memberAddExtension = value;
				addExtensionSet = true;
			}
		}

		public String DefaultExtension
		{
			get
			{
				return memberDefaultExtension;
			}
			set
			{
				memberDefaultExtension = value;
			}
		}

		#endregion

		#region | Common Filter Helper |
		/// <summary>
		/// Builds a filter string of description|pattern pairs, appending one entry for each flag
		/// present and joining the entries with '|' so the pairs stay aligned. The order follows
		/// these checks, not the order in which flags were combined; for example TextFiles with
		/// CommaSeparatedValues yields "Text Files (*.txt)|*.txt;*.text|Comma Separated Values
		/// (*.csv)|*.csv".
		/// </summary>
		public static string GetCommonFilter(CommonFilter filter)
		{
			List<String> items = new List<String>();
			if(filter.HasFlag(CommonFilter.SupportedImages))
			{
				// This single entry already holds five description|pattern pairs, one for all
				// supported images and one per format.
				items.Add("Supported Image Files|*.jpg;*.png;*.bmp;*.jpeg;*.gif|JPEG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|Portable Network Graphics Files (*.png)|*.png|Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format Files (*.gif)|*.gif");			
			}
			if(filter.HasFlag(CommonFilter.TextFiles))
			{
				items.Add("Text Files (*.txt)|*.txt;*.text");
			}
			if(filter.HasFlag(CommonFilter.CommaSeparatedValues))
			{
				items.Add("Comma Separated Values (*.csv)|*.csv");
			}
			if(filter.HasFlag(CommonFilter.WordDocuments))
			{
				items.Add("Word Documents (*.doc)|*.doc;*.docx");
			}
			if(filter.HasFlag(CommonFilter.Icons))
			{
				items.Add("Icon Files (*.ico)|*.ico;*.icon");			
			}
			if(filter.HasFlag(CommonFilter.Executables))
			{
				items.Add("Executables (*.exe)|*.exe;*.com");			
			}
			if(filter.HasFlag(CommonFilter.BatchFiles))
			{
				items.Add("Batch Files (*.bat)|*.bat");			
			}
			if(filter.HasFlag(CommonFilter.LogFiles))
			{
				items.Add("Log Files (*.log)|*.log");			
			}
			if(filter.HasFlag(CommonFilter.ZipArchives))
			{
				items.Add("Zip Archives (*.zip)|*.zip");			
			}
			if(filter.HasFlag(CommonFilter.XmlFiles))
			{
				items.Add("Xml Files (*.xml)|*.xml");			
			}
			if(filter.HasFlag(CommonFilter.MovieFiles))
			{
				items.Add("Movie Files (*.avi)|*.avi;*.mpg;*.mpeg;*.mkv;*.divx;*.xvid;*.acc;*.mov;*.wmv;*.qt");			
			}
			if(filter.HasFlag(CommonFilter.DynamicLinkLibaries))
			{
				items.Add("Dynamic Link Libraries (*.dll)|*.dll");			
			}
			if(filter.HasFlag(CommonFilter.RarArchives))
			{
				items.Add("Rar Archives (*.rar)|*.rar");			
			}
			if(filter.HasFlag(CommonFilter.Zip7Archives))
			{
				items.Add("7Zip Archives (*.7z)|*.7z");			
			}
			if(filter.HasFlag(CommonFilter.ConfigFiles))
			{
				items.Add("Config Files (*.cfg)|*.cfg");			
			}
			if(filter.HasFlag(CommonFilter.IniFiles))
			{
				items.Add("Ini Files (*.ini)|*.ini");			
			}
			if(filter.HasFlag(CommonFilter.DatFiles))
			{
				items.Add("Dat Files (*.dat)|*.dat");			
			}
			if(filter.HasFlag(CommonFilter.WaveFiles))
			{
				items.Add("Wave Sound Files (*.wav)|*.wav;*.wave;*.reff");			
			}
			if(filter.HasFlag(CommonFilter.Mp3Files))
			{
				items.Add("MPEG-Layer 3 Files (*.mp3)|*.mp3;*.mpeg3");			
			}
			if(filter.HasFlag(CommonFilter.AllFiles))
			{
				items.Add("All Files (*.*)|*");			
			}
			
            // With no matching flag the result is an empty string rather than null.
            if (items.Count > 0)
            {
                return String.Join("|", items.ToArray());
            }
            return "";
		}

		#endregion
	}
}
