using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Coefficient.Jade;

namespace Coefficient.Onyx
{
	/// <summary>
	/// Provides a bitmap buffer that is extremely efficient and compatible with Drawing.
	/// </summary>
	/// <remarks>
	/// Adopted heavily from a code sample at http://msdn2.microsoft.com/en-us/library/aa479297.aspx
	/// </remarks>
	public class GDIBitmap : IDisposable
	{
		#region GDI Native Imports
		/// <summary>
		/// Raster operation codes for BitBlt. The drawing methods here only ever pass SRCCOPY.
		/// </summary>
		public enum TernaryRasterOperations
		{
			/// <summary>dest = source</summary>
			SRCCOPY             = 0x00CC0020,
			/// <summary>dest = source OR dest</summary>
			SRCPAINT            = 0x00EE0086,
			/// <summary>dest = source AND dest</summary>
			SRCAND              = 0x008800C6,
			/// <summary>dest = source XOR dest</summary>
			SRCINVERT           = 0x00660046,
			/// <summary>dest = source AND (NOT dest)</summary>
			SRCERASE            = 0x00440328,
			/// <summary>dest = (NOT source)</summary>
			NOTSRCCOPY          = 0x00330008,
			/// <summary>dest = (NOT src) AND (NOT dest)</summary>
			NOTSRCERASE         = 0x001100A6,
			/// <summary>dest = (source AND pattern)</summary>
			MERGECOPY           = 0x00C000CA,
			/// <summary>dest = (NOT source) OR dest</summary>
			MERGEPAINT          = 0x00BB0226,
			/// <summary>dest = pattern</summary>
			PATCOPY             = 0x00F00021,
			/// <summary>dest = DPSnoo</summary>
			PATPAINT            = 0x00FB0A09,
			/// <summary>dest = pattern XOR dest</summary>
			PATINVERT           = 0x005A0049,
			/// <summary>dest = (NOT dest)</summary>
			DSTINVERT           = 0x00550009,
			/// <summary>dest = BLACK</summary>
			BLACKNESS           = 0x00000042,
			/// <summary>dest = WHITE</summary>
			WHITENESS           = 0x00FF0062
		}
		#endregion

		/// <summary>
		/// The internal mask region if the control uses a mask color.
		/// </summary>
		private Region region;

		/// <summary>
		/// The object's gdi handle.
		/// </summary>
		private IntPtr memberHandle;

		/// <summary>
		/// The last width of the bitmap.
		/// </summary>
		private Int32 memberWidth;

		/// <summary>
		/// The last height of the bitmap.
		/// </summary>
		private Int32 memberHeight;

		/// <summary>
		/// Initializes a new instance of the <see cref="GDIBitmap"/> class.
		/// </summary>
		private GDIBitmap()
		{
		}

		/// <summary>
		/// Destroys all allocated resources of this object.
		/// </summary>
		~GDIBitmap()
		{
			// Dispose of the bitmap
			Dispose();
		}

		#region Internal GDI Imports
		/// <summary>
		/// DCs made by CreateCompatibleDC are freed with DeleteDC. Bitmaps and regions are freed
		/// with DeleteObject. The two calls are not interchangeable.
		/// </summary>
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		internal static extern Boolean BitBlt(IntPtr hObject, Int32 nXDest, Int32 nYDest, Int32 nWidth, Int32 nHeight, IntPtr hObjSource, Int32 nXSrc, Int32 nYSrc, TernaryRasterOperations dwRop);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		internal static extern Boolean DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		internal static extern Boolean DeleteDC(IntPtr hDC);

		/// <summary>
		/// Moves the region in place by x and y; the region handle is changed, not copied.
		/// </summary>
		[DllImport("gdi32")]
		public static extern int OffsetRgn(IntPtr hRgn, int x, int y);
		#endregion

		#region Internal Properties
		/// <summary>
		/// Gets the gdi32 handle for this bitmap.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return memberHandle;
			}
		}

		/// <summary>
		/// Gets the width of this bitmap.
		/// </summary>
		public Int32 Width
		{
			get
			{
				return memberWidth;
			}
		}

		/// <summary>
		/// Gets the height of this bitmap.
		/// </summary>
		public Int32 Height
		{
			get
			{
				return memberHeight;
			}
		}

		/// <summary>
		/// The internal point of offset to rasterise on.
		/// </summary>
		private Point memberOffset = Point.Empty;

		/// <summary>
		/// Gets or sets the offset for rendering.
		/// </summary>
		public Point Offset
		{
			get
			{
				return memberOffset;
			}
			set
			{
				memberOffset = value;
			}
		}

		/// <summary>
		/// Sets the offset of this bitmap based on a content alignment.
		/// </summary>
		public ContentAlignment OffsetAlignment
		{
			set
			{
				// The offset is the point inside the bitmap that lands on the x,y given to Draw.
				// For a 64x32 bitmap, MiddleCenter gives (32,16), so Draw at (100,100) puts the
				// top-left corner at (68,84). Halves round down, so a width of 65 also gives 32.
				// The offset comes from the current size, and a value outside these nine cases
				// leaves it unchanged.
				switch (value)
				{
					case ContentAlignment.TopLeft:
						memberOffset = new Point(0, 0);
						break;
					case ContentAlignment.TopCenter:
						memberOffset = new Point(memberWidth / 2, 0);
						break;
					case ContentAlignment.TopRight:
						memberOffset = new Point(memberWidth, 0);
						break;
					case ContentAlignment.MiddleLeft:
						memberOffset = new Point(0, memberHeight / 2);
						break;
					case ContentAlignment.MiddleCenter:
						memberOffset = new Point(memberWidth / 2, memberHeight / 2);
						break;
					case ContentAlignment.MiddleRight:
						memberOffset = new Point(memberWidth, memberHeight / 2);
						break;
					case ContentAlignment.BottomLeft:
						memberOffset = new Point(0, memberHeight);
						break;
					case ContentAlignment.BottomCenter:
						memberOffset = new Point(memberWidth / 2, memberHeight);
						break;
					case ContentAlignment.BottomRight:
						memberOffset = new Point(memberWidth, memberHeight);
						break;
				}
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Renders a GDI bitmap onto the supplied graphics object.
		/// </summary>
		/// <param name="graphics">The graphics object to render onto.</param>
		/// <param name="x">The x location to draw the image.</param>
		/// <param name="y">The y location to draw the image.</param>
		public void Draw(Graphics graphics, Int32 x, Int32 y)
		{
			// Get bitmap device context
			IntPtr hdc = graphics.GetHdc();
			IntPtr gdcMem = CreateCompatibleDC(hdc);
			// The bitmap is selected into the memory DC so it can act as the BitBlt source.
			// Deleting that DC afterwards leaves the bitmap handle alive and still owned by this
			// instance.
			SelectObject(gdcMem, memberHandle);

			// Perform the image copy
			BitBlt(hdc, x - memberOffset.X, y - memberOffset.Y, memberWidth, memberHeight, gdcMem, 0, 0, TernaryRasterOperations.SRCCOPY);

			// Cleanup
			DeleteDC(gdcMem);
			// ReleaseHdc pairs with GetHdc. Until it runs, the Graphics cannot be used for GDI+
			// drawing.
			graphics.ReleaseHdc();
		}

		/// <summary>
		/// Renders a GDI bitmap onto the supplied graphics object honouring the clip active on the
		/// supplied graphics object.
		/// </summary>
		/// <param name="graphics">The graphics instance to render onto.</param>
		/// <param name="x">The x coordinate to render the bitmap at.</param>
		/// <param name="y">The y coordinate to render the bitmap at.</param>
		public void DrawHonourRegion(Graphics graphics, Int32 x, Int32 y)
		{
			// Get the GDI handle for the clip region
			IntPtr gRegion = graphics.Clip.GetHrgn(graphics);
			
			// Get the handle for graphics
			IntPtr gWindow = graphics.GetHdc();

			// Select the region into gWindow
			IntPtr pResult = SelectObject(gWindow, gRegion);

			// Draw the memory bitmap into gWindow
			IntPtr gMem = CreateCompatibleDC(gWindow);
			// The clip was read before GetHdc, because GDI+ calls on the Graphics are not allowed
			// while its HDC is held.
			SelectObject(gMem, memberHandle);
			BitBlt(gWindow, x - memberOffset.X, y - memberOffset.Y, memberWidth, memberHeight, gMem, 0, 0, TernaryRasterOperations.SRCCOPY);

			// Deselect the handles
			SelectObject(gWindow, pResult);
			// GetHrgn returned a new region handle owned by this method, so it is deleted once the
			// blit is done.
			DeleteObject(gRegion);
			DeleteDC(gMem);
			graphics.ReleaseHdc();
		}
		
		/// <summary>
		/// Renders a GDI bitmap transparently giving consideration to the transparency mask color.
		/// </summary>
		/// <param name="graphics">The graphics object to render onto.</param>
		/// <param name="x">The x location to draw the image.</param>
		/// <param name="y">The y location to draw the image.</param>
		public void DrawTransparent(Graphics graphics, Int32 x, Int32 y)
		{
			// First verify if we're transparent - without a mask region this call fails.
			if (region == null)
			{
				// Only instances built with a mask colour other than Color.Transparent have a
				// region.
				throw new ApplicationException("The GDIBitmap was not loaded with a mask color and therefore has no region assocated with it. The image cannot be rendered transparently.");
			}

			// Ok, we need to clone the transparent region and set the clipping mask
			IntPtr hRegion = region.GetHrgn(graphics);
			// The mask is built in bitmap coordinates with the top-left pixel at the origin. It is
			// moved to where the bitmap will land, using the same offset arithmetic as the BitBlt
			// below. GetHrgn gave a fresh handle, so the stored region itself does not move.
			OffsetRgn(hRegion, x - memberOffset.X, y - memberOffset.Y);

			// Get the handle for graphics
			IntPtr gWindow = graphics.GetHdc();

			// Select the region into gWindow
			IntPtr pResult = SelectObject(gWindow, hRegion);

			// Draw the memory bitmap into gWindow
			IntPtr gMem = CreateCompatibleDC(gWindow);
			SelectObject(gMem, memberHandle);
			BitBlt(gWindow, x - memberOffset.X, y - memberOffset.Y, memberWidth, memberHeight, gMem, 0, 0, TernaryRasterOperations.SRCCOPY);

			// Deselect the handles
			SelectObject(gWindow, pResult);
			// This handle came from GetHrgn on this call, so it is freed here.
			DeleteObject(hRegion);
			DeleteDC(gMem);
			graphics.ReleaseHdc();
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Creates an accurate bitmap transparency region (tolerant to 24 and 32 bpp images...)
		/// </summary>
		/// <param name="bitmap">The bitmap to calculate a region for.</param>
		/// <param name="transparencyKey">The colour compared against each pixel.</param>
		/// <param name="opaque">True to include pixels matching the key, false to include pixels that differ from it.</param>
		/// <returns>A region covering the included pixels.</returns>
		private unsafe static Region CreateBitmapRegion(Bitmap bitmap, Color transparencyKey, Boolean opaque)
		{
			if (bitmap == null)
			{
				throw new ArgumentNullException("Bitmap", "Bitmap cannot be null!");
			}

			// Get the pixel bounds of the bitmap
			var graphicsUnit = GraphicsUnit.Pixel;
			var bitmapBounds = bitmap.GetBounds(ref graphicsUnit);

			// Create an automatic rectangle for the bitmap
			var rectBitmap = new Rectangle((Int32)bitmapBounds.Left, (Int32)bitmapBounds.Top, (Int32)bitmapBounds.Width, (Int32)bitmapBounds.Height);

			// Create an alpha version of the transparency key colour
			var alphaTransparencyKey = (UInt32)transparencyKey.A << 24 | (UInt32)transparencyKey.R << 16 | (UInt32)transparencyKey.G << 8 | (UInt32)transparencyKey.B;
			
			// Lock the bits on the image so we can scan it
			BitmapData bitmapData = bitmap.LockBits(rectBitmap, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			// LockBits converts to Format32bppArgb whatever the source depth, so each pixel reads
			// as one UInt32 laid out as 0xAARRGGBB. That matches the packed key: opaque magenta
			// (255,255,0,255) becomes 0xFFFF00FF. Alpha takes part in the match, so a key with
			// alpha below 255 never equals an opaque pixel.
			UInt32* ptrScan = (UInt32*)bitmapData.Scan0.ToPointer();

			// Prepare to calculate our bounds basically
			int lineScans = (Int32)bitmapBounds.Height;
			int lineScanLengths = (Int32)bitmapBounds.Width;
			// Each run of included pixels on a row becomes a rectangle one pixel high, and the
			// region is the union of them. A bitmap with no included pixels gives an empty region.
			// FromBitmap passes opaque false, so the region covers the pixels that differ from the
			// key.
			var graphicsPath = new GraphicsPath();
			
			// Calculate the lines
			for (Int32 lines = 0; lines < lineScans; lines++)
			{
				// Save starting point
				byte* ptrLocation = (byte*)ptrScan;
				
				// Loop all lines for transparency
				for (Int32 x = 0; x < lineScanLengths; )
				{
					// Are we the colour we're concerned with?
					if (!(opaque ^ (*ptrScan == alphaTransparencyKey)))
					{
						// Save a point
						int start = x;

						// Loop until not the transparency color...
						while (x < lineScanLengths && !(opaque ^ (*ptrScan == alphaTransparencyKey)))
						{
							// The run stops at the row end, so a rectangle never spans two rows.
							x++;
							// ptrScan moves in step with x inside a row. The next row is found
							// from the saved row start plus Stride, not from where ptrScan
							// stopped, because rows may be padded past Width*4 bytes.
							ptrScan++;
						}
						
						// Indicate our subsection
						graphicsPath.AddRectangle(new Rectangle(start, lines, x - start, 1));
					}

					// We havent reached the end of things go next...
					x++;
					ptrScan++;
				}
				
				// Seek the end of the line parts...
				ptrScan = (UInt32*)(ptrLocation + bitmapData.Stride);
			}

			// Make our region from our graphicspath
			var bitmapRegion = new Region(graphicsPath);
			// The Region holds its own copy of the path's shape, so the path can be freed here.
			graphicsPath.Dispose();

			// Unlock screen memory
			bitmap.UnlockBits(bitmapData);

			// return a new region out
			return bitmapRegion;
		}
		#endregion

		#region Tiling Stuff
		/// <summary>
		/// Tiles this bitmap in an area and a graphics object.
		/// </summary>
		/// <param name="graphics">The graphics object to tile into.</param>
		/// <param name="area">The area to tile the bitmap onto.</param>
		public void TileDraw(Graphics graphics, Rectangle area)
		{
			TileDraw(graphics, area.X, area.Y, area.Width, area.Height);
		}

		/// <summary>
		/// Tiles this bitmap into the graphics surface at the supplied X, Y, width and height.
		/// </summary>
		/// <param name="graphics">The graphics object to tile into.</param>
		/// <param name="x">The x origin of the tile area.</param>
		/// <param name="y">The y origin of the tile area.</param>
		/// <param name="width">The width of the tiled area.</param>
		/// <param name="height">The height of the tiled area.</param>
		public void TileDraw(Graphics graphics, Int32 x, Int32 y, Int32 width, Int32 height)
		{
			// Get GDI device handles for tiling
			IntPtr hdc = graphics.GetHdc();
			IntPtr hmem = CreateCompatibleDC(hdc);
			// Every tile copies from source (0,0), so a cut tile shows the bitmap's top-left part.
			// Offset is not applied when tiling.
			SelectObject(hmem, memberHandle);

			// Tile the region into the graphics surface
			Int32 bltX = x, bltY = y, bltW = x + width, bltH = y + height;
			Int32 bmpW = 0, bmpH = 0;
			// Tiles step by the bitmap size from (x,y), and a tile crossing the right or bottom
			// edge is cut to fit. For width 100 and a 40-pixel-wide bitmap, columns start at x,
			// x+40 and x+80, and the last is 20 wide. A zero or negative width or height draws
			// nothing.
			for (bltX = x; bltX < bltW; bltX += memberWidth)
			{
				for (bltY = y; bltY < bltH; bltY += memberHeight)
				{
					bmpW = memberWidth;
					bmpH = memberHeight;

					// Is this bitmap going to cross the width line?
					if (bltX + bmpW > bltW)
					{
						// Leaves bmpW equal to bltW - bltX, the space left before the edge.
						bmpW -= (bltX + bmpW) - bltW;
					}

					// Crossing the height?
					if (bltY + bmpH > bltH)
					{
						bmpH -= (bltY + bmpH) - bltH;
					}

					// Send the image
					BitBlt(hdc, bltX, bltY, bmpW, bmpH, hmem, 0, 0, TernaryRasterOperations.SRCCOPY);
				}
			}

			// Cleanup
			DeleteDC(hmem);
			graphics.ReleaseHdc();
		}
		#endregion

		#region Publics
		/// <summary>
		/// Creates a new GDIBitmap instance from an existing bitmap.
		/// </summary>
		/// <param name="gdipBitmap">The gdi bitmap to create from.</param>
		/// <param name="maskColor">The mask colour that will be used to build a transparency region.</param>
		/// <param name="disposeBitmap">True to dispose of the bitmap parameter after calculating.</param>
		/// <returns>A new GDIBitmap instance that represents the supplied bitmap.</returns>
		public static GDIBitmap FromBitmap(Bitmap gdipBitmap, Color maskColor, Boolean disposeBitmap)
		{
			// The private constructor makes this factory, or Load, the only way to build an
			// instance.
			GDIBitmap gdiThis = new GDIBitmap();

			// BMP
			gdiThis.memberWidth = gdipBitmap.Width;
			// The size is read before the source may be disposed below.
			gdiThis.memberHeight = gdipBitmap.Height;

			// Mask it?
			if (maskColor != Color.Transparent)
			{
				// Make into a valid mask
				gdiThis.region = CreateBitmapRegion(gdipBitmap, maskColor, false);
			}

			// GDI
			gdiThis.memberHandle = gdipBitmap.GetHbitmap();

			// Die or not?
			if (disposeBitmap)
			{
				// The source is disposed only after the region and the GDI bitmap have both been
				// taken from it. GetHbitmap made a separate handle that Dispose frees.
				gdipBitmap.Dispose();
			}
			
			// Good
			return gdiThis;
		}

		/// <summary>
		/// Returns a GDI+ bitmap of this object.
		/// </summary>
		/// <returns>An object that can be serialised as a Bitmap.</returns>
		public Bitmap ToBitmap()
		{
			// The new bitmap is cleared to black and the GDI bitmap is copied over it with
			// SRCCOPY. The mask plays no part, so every pixel of the source appears in the result.
			Bitmap b = new Bitmap(memberWidth, memberHeight);
			using (Graphics g = Graphics.FromImage(b))
			{
				// Clear Image
				g.Clear(Color.Black);

				// Draw into
				Draw(g, 0, 0);
			}

			// Return
			return b;
		}

		/// <summary>
		/// Loads a PNG/BMP/ICO image file from disk.
		/// </summary>
		/// <param name="path">The fully qualified path to the image.</param>
		/// <param name="maskColor">The colour to use for transparency.</param>
		/// <returns>A new object that represents the supplied file.</returns>
		public static GDIBitmap Load(String path, Color maskColor)
		{
			// FromBitmap disposes the loaded Bitmap, which also releases the lock FromFile holds
			// on the file.
			Bitmap bmp = (Bitmap)Bitmap.FromFile(path);
			return FromBitmap(bmp, maskColor, true);
		}

		/// <summary>
		/// Loads a PNG/BMP/ICO image file from disk.
		/// </summary>
		/// <param name="path">The fully qualified path to the image.</param>
		/// <returns>A new object that represents the supplied file.</returns>
		public static GDIBitmap Load(String path)
		{
			// With no mask colour, DrawTransparent throws for the result.
			Bitmap bmp = (Bitmap)Bitmap.FromFile(path);
			return FromBitmap(bmp, Color.Transparent, true);
		}

		/// <summary>
		/// Disposes of all resources for this instance.
		/// </summary>
		public void Dispose()
		{
			// Cleanup
			if (memberHandle != IntPtr.Zero)
			{
				// Once the handle is zero, a second Dispose does nothing, and finalization has
				// already been suppressed.
				GC.SuppressFinalize(this);
				DeleteObject(memberHandle);
				memberHandle = IntPtr.Zero;
				// The mask region, when there is one, goes with the handle.
				if (region != null)
				{
					region.Dispose();
					region = null;
				}
			}
		}
		#endregion
	}
}
