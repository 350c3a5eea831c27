/*
 * Draws a string inside an XControl's render area using the base class's foreColorBrush and a
 * StringFormat whose horizontal and vertical alignment are exposed as properties. UserRendered is
 * set in the constructor.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	public class XTextControl : XControl
	{
		#region Construction
		public XTextControl() : base()
		{
			UserRendered = true;
		}
		#endregion
		#region Public Properties
		public string Text
		{
			get{ return memberText; }
			set
			{
				// Only the Text setter calls Refresh; Font and alignment changes appear on the
				// next render.
				memberText = value;
				Refresh();
			}
		}
		public Font Font
		{
			get{ return memberFont; }
			set{ memberFont = value; }
		}
		public StringAlignment HorizontalAlign
		{
			get{ return format.Alignment; }
			set{ format.Alignment = value; }
		}
		public StringAlignment VerticalAlign
		{
			get{ return format.LineAlignment; }
			set{ format.LineAlignment = value; }
		}
		#endregion
		#region Rendering
		public override void Render( Graphics graphics, Rectangle area )
		{
			base.Render( graphics, area );
			// The area rectangle is the layout box for the text, so the alignments position the
			// text inside the whole area.
			graphics.DrawString( memberText, memberFont, foreColorBrush, area, format );
		}
		#endregion
		#region Private Members
		/// <summary>
		/// A separate StringFormat built from GenericDefault, so the alignment setters change only
		/// this control's format.
		/// </summary>
		private StringFormat format = new StringFormat( StringFormat.GenericDefault );
		private string memberText = string.Empty;
		private Font memberFont = SystemFonts.DefaultFont;
		#endregion
	}
}
