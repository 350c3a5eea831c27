/*
 * Renders a GDIBitmap inside an XControl's render area, either repeated across the area or drawn
 * once at its top-left corner, chosen by TileDraw. UserRendered is set in the constructor, and
 * base.Render runs before the image is drawn. DisposeImage hands the image field to
 * GraphicsHelper.CleanDispose by reference.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	public class XGDIBitmapControl : XControl
	{
		#region Construction
		public XGDIBitmapControl() : base()
		{
			UserRendered = true;
		}
		#endregion
		#region Public Properties
		public GDIBitmap Image
		{
			get{ return memberImage; }
			// Assigning an image does not repaint; it appears the next time Render is called.
			set{ memberImage = value; }
		}
		public bool TileDraw
		{
			get{ return memberTileDraw; }
			set{ memberTileDraw = value; }
		}
		#endregion
		#region Rendering
		public override void Render( Graphics graphics, Rectangle area )
		{
			base.Render( graphics, area );
			if ( memberImage != null )
			{
				// evaluate tiling option
				if ( memberTileDraw )
				{
					// tile draw image
					memberImage.TileDraw( graphics, area );
				}
				else
				{
					// draw image once
					GraphicsHelper.DrawImage( graphics, memberImage, area.X, area.Y, true );
				}
			}
		}

		/// <summary>
		/// The field is passed by ref, so CleanDispose works on the control's own reference rather
		/// than on a copy.
		/// </summary>
		public void DisposeImage()
		{
			// dispose its image
			GraphicsHelper.CleanDispose( ref memberImage );
		}
		#endregion
		#region Private Members
		private GDIBitmap memberImage;
		private bool memberTileDraw;
		#endregion
	}
}
