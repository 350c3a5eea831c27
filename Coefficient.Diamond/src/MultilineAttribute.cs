/*
 * Carries text-box style settings for a single property or field: height, tab and return handling,
 * word wrap, scroll bars and a TypewriterText flag. Only one is allowed per member.
 */
using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class MultilineAttribute : Attribute
	{
		int memberHeight = 100;
		bool memberAcceptsTab;
		bool memberAcceptsReturn = true;
		bool memberTypewriterText;
		bool memberWordWrap;
		ScrollBars memberScrollbars;

		/// <summary>
		/// Every instance is built through this constructor, so its defaults override the field
		/// initializers. For example, WordWrap ends up true although its field starts false, Height
		/// is 100 and scroll bars are None.
		/// </summary>
		public MultilineAttribute(int height = 100,
			bool acceptsTab = false, bool acceptsReturn = true, bool wordWrap = true,
			ScrollBars scrollBars = ScrollBars.None, bool typewriterText = false)
		{
			Height = height;
			AcceptsTab = acceptsTab;
			AcceptsReturn = acceptsReturn;
			TypewriterText = typewriterText;
			Scrollbars = scrollBars;
			WordWrap = wordWrap;
		}

		public int Height
		{
			get { return memberHeight; }
			set { memberHeight = value; }
		}

		public bool AcceptsTab
		{
			get { return memberAcceptsTab; }
			set { memberAcceptsTab = value; }
		}

		public bool AcceptsReturn
		{
			get { return memberAcceptsReturn; }
			set { memberAcceptsReturn = value; }
		}

		public bool TypewriterText
		{
			get { return memberTypewriterText; }
			set { memberTypewriterText = value; }
		}

		public bool WordWrap
		{
			get { return memberWordWrap; }
			set { memberWordWrap = value; }
		}

		public ScrollBars Scrollbars
		{
			get { return memberScrollbars; }
			set { memberScrollbars = value; }
		}
	}
}
