/*
 * Extension helpers for drawing and processing images. The drawing helpers draw at exact pixel
 * size, center an image in an area, tile it under a temporary clip, and tint or fade it through a
 * color matrix. The pixel routines lock a bitmap as 32-bit ARGB and walk each row through raw
 * pointers. They find the extent of non-black pixels, replace one exact color in place, and find
 * the box of non-empty pixels, which Fit uses to crop. The loading helpers catch exceptions and
 * return null instead. The file-dialog helper lazily yields every selected file that loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Coefficient.Onyx;
using System.Drawing.Imaging;
using Coefficient.Jade;
namespace Coefficient.Onyx
{
    public static class GraphicsHelper
    {
        /// <summary>
        /// Without the flag, drawing defaults to the region-honouring path.
        /// </summary>
        public static void DrawImage(this Graphics graphics, GDIBitmap bitmap, int x, int y)
        {
            bitmap.DrawHonourRegion(graphics, x, y);
        }
        public static void DrawImage(this Graphics graphics, GDIBitmap bitmap, int x, int y, bool honourRegion)
        {
            if (honourRegion)
                bitmap.DrawHonourRegion(graphics, x, y);
            else
                bitmap.Draw(graphics, x, y);
        }
        public static void DrawImageExact(this Graphics graphics, Image image, int x, int y)
        {
            // Giving explicit source and destination rectangles in pixels draws the image at its
            // pixel size, not a size scaled by its stored resolution.
            graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
        }
        public static void DrawImageCentered(this Graphics graphics, Image image, Rectangle area)
        {
            // Each half is divided separately with integer division. Example: area (10,10,100,50)
            // and image 30x20 give x = 10+(50-15) = 45 and y = 10+(25-10) = 25. An image larger
            // than the area gets negative offsets and overflows it.
            DrawImageExact(graphics, image, area.X + (area.Width / 2 - image.Width / 2), area.Y + (area.Height / 2 - image.Height / 2));
        }
        public static void TileDraw(this Graphics graphics, Image image, Rectangle area)
        {
            TileDraw(graphics, image, area.X, area.Y, area.Width, area.Height);
        }
        public static void TileDraw(this Graphics graphics, Image image, int x, int y, int width, int height)
        {
            // SetClip replaces the clip, so tiles can spill over a caller's clip within this
            // rectangle. The old clip is put back afterwards.
            Region oldClip = graphics.Clip;
            graphics.SetClip(new Rectangle(x, y, width, height));
            // Tiles start at x,y and step by the image size, and the clip cuts the last row and
            // column. Example: width 100 with a 30-pixel image gives columns at 0, 30, 60 and 90,
            // and the last shows only 10 pixels.
            for (int xp = x; xp < x + width; xp += image.Width)
            {
                for (int yp = y; yp < y + height; yp += image.Height)
                {
                    graphics.DrawImage(image, xp, yp, image.Width, image.Height);
                }
            }
            graphics.Clip = oldClip;
        }
        public static void TileDraw(this Graphics graphics, Image image, int x, int y, int width, int height, float alpha)
        {

            Region oldClip = graphics.Clip;
            graphics.SetClip(new Rectangle(x, y, width, height));
            // Identity matrix except for the alpha scale: alpha 0.5 halves every pixel's alpha and
            // leaves the color unchanged.
            float[][] matrix = {
                                   new[] {1f, 0, 0, 0, 0},
                                   new[] {0, 1f, 0, 0, 0},
                                   new[] {0, 0, 1f, 0, 0},
                                   new[] {0, 0, 0, alpha, 0},
                                   new[] {0, 0, 0, 0, 1f}
                               };
            var colorMatrix = new ColorMatrix(matrix);
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                for (int xp = x; xp < x + width; xp += image.Width)
                {
                    for (int yp = y; yp < y + height; yp += image.Height)
                    {
                        graphics.DrawImage(image, new Rectangle(xp, yp, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            graphics.Clip = oldClip;
        }
        public static void DrawImageTransparent(this Graphics graphics, Image image, Rectangle destination, Color color)
        {
            // Multiplies each channel by the matching component of color divided by 255. Example:
            // color (A255,R255,G128,B0) keeps red, about halves green and removes blue. The image
            // is stretched to destination.
            float[][] matrix = {
                                   new[] {color.R / 255f, 0, 0, 0, 0},
                                   new[] {0, color.G / 255f, 0, 0, 0},
                                   new[] {0, 0, color.B / 255f, 0, 0},
                                   new[] {0, 0, 0, color.A / 255f, 0},
                                   new[] {0f, 0f, 0f, 0f, 1f}
                               };
            var colorMatrix = new ColorMatrix(matrix);
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            graphics.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
        }
        public static void DrawImageTransparent(this Graphics graphics, GDIBitmap bitmap, int x, int y)
        {
            bitmap.DrawTransparent(graphics, x, y);
        }
        /// <summary>
        /// Returns the largest column index and row index of any pixel whose RGB bits are not zero,
        /// ignoring alpha. These are indices, not counts: one lit pixel at (9,4) gives Size(9,4). A
        /// bitmap with no such pixel gives an empty size.
        /// </summary>
        public static unsafe Size CalculateBitmapBoundingSize(this Bitmap bitmap)
        {
            Size result = new Size();
            Rectangle bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Locking as 32bppArgb gives one uint per pixel whatever the source format; as a
            // number each pixel reads 0xAARRGGBB, so the mask keeps RGB.
            BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int i = 0;
            byte* scan0 = (byte*)bitmapData.Scan0;
            for (i = 0; i < bitmapData.Height; i++)
            {
                // Each row starts at Scan0 plus row times Stride, because rows can be padded
                // beyond the pixel width.
                uint* l = (uint*)(scan0 + (i * bitmapData.Stride));
                for (int j = 0; j < bitmapData.Width; j++)
                {
                    uint pixel = *l;
                    if ((pixel & 0xffffff) > 0)
                    {
                        result.Width = Math.Max(result.Width, j);
                        result.Height = Math.Max(result.Height, i);
                    }
                    l++;
                }
            }
            bitmap.UnlockBits(bitmapData);
            return result;
        }

        /// <summary>
        /// Graphics.FromImage throws for indexed pixel formats, so newFormat must be non-indexed.
        /// The caller owns the returned bitmap.
        /// </summary>
        public static Bitmap ConvertBitmap(Image original, PixelFormat newFormat)
        {
            var result = new Bitmap(original.Width, original.Height, newFormat);

            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), new Rectangle(0, 0, original.Width, original.Height), GraphicsUnit.Pixel);

            }

            return result;
        }
        public static Image ResizeImage(this Image image, int newWidth, int newHeight)
        {
            // The new bitmap uses the source's pixel format, so the same non-indexed rule holds
            // here. It is cleared to transparent, then the image is stretched to fill it.
            Bitmap newImage = new Bitmap(newWidth, newHeight, image.PixelFormat);

            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.Clear(Color.FromArgb(0, 0, 0, 0));
                g.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight));
            }

            return newImage;
        }
        /// <summary>
        /// Takes the variable by reference so the caller's field ends up null; a second call does
        /// nothing.
        /// </summary>
        public static void CleanDispose(ref GDIBitmap resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }


        /// <summary>
        /// Replaces, in place, only pixels that match fromColor exactly, alpha included. ToArgb
        /// uses the same 0xAARRGGBB value as the locked pixels, and the ReadWrite lock writes the
        /// changes back on UnlockBits.
        /// </summary>
        public static unsafe void ReplaceColor(this Bitmap bitmap, Color fromColor, Color toColor)
        {


            Rectangle bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int i = 0;
            byte* scan0 = (byte*)bitmapData.Scan0;

            uint* l;

            uint pixel;
            int scanWidth = bitmapData.Stride;
            int bitmapWidth = bitmapData.Width;
            int bitmapHeight = bitmapData.Height;
            uint fromPixel = (uint)fromColor.ToArgb();
            uint toPixel = (uint)toColor.ToArgb();
            for (i = 0; i < bitmapHeight; i++)
            {
                l = (uint*)(scan0 + (i * scanWidth));
                for (int j = 0; j < bitmapWidth; j++)
                {
                    pixel = *l;

                    if (pixel == fromPixel)
                    {
                        *l = toPixel;
                    }

                    l++;
                }
            }
            bitmap.UnlockBits(bitmapData);

        }
        public static unsafe Rectangle EdgeDetect(this Bitmap bitmap)
        {


            Rectangle bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Premultiplied format: any pixel that is not fully zero counts as content, including
            // one that is transparent but colored.
            BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
            int i = 0;
            byte* scan0 = (byte*)bitmapData.Scan0;

            uint* l;

            uint pixel;
            int scanWidth = bitmapData.Stride;
            int bitmapWidth = bitmapData.Width;
            int bitmapHeight = bitmapData.Height;

            // min and max both start at the bitmap's center, so the result always spans the
            // center. Example: in a 100x80 bitmap whose content lies in columns 10 to 20 and rows
            // 5 to 15, min becomes (10,5) and max stays (50,40).
            System.Drawing.Point max = new Point(bitmap.Width / 2, bitmap.Height / 2), min = max;
            for (i = 0; i < bitmapHeight; i++)
            {
                l = (uint*)(scan0 + (i * scanWidth));
                for (int j = 0; j < bitmapWidth; j++)
                {
                    pixel = *l;

                    if (pixel != 0)
                    {
                        min.X = Math.Min(min.X, j);
                        min.Y = Math.Min(min.Y, i);
                        max.X = Math.Max(max.X, j);
                        max.Y = Math.Max(max.Y, i);
                    }

                    l++;
                }
            }
            bitmap.UnlockBits(bitmapData);
            return RectangleExtensions.NormalizeRectangleFromPoints(min, max);

        }
        public static Image Fit(this Image image)
        {
            // The image must be a Bitmap, because EdgeDetect locks its bits.
            Rectangle r = EdgeDetect(image as Bitmap);
            // Grows the found rectangle by one pixel in each direction before checking HasArea.
            r.Width += 1;
            r.Height += 1;
            if (r.HasArea())
            {
                // The pixels inside r are copied 1:1 into a new bitmap of r's size; when HasArea
                // is false, null is returned instead.
                Bitmap result = new Bitmap(r.Width, r.Height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.DrawImage(image, new Rectangle(0, 0, result.Width, result.Height), r, GraphicsUnit.Pixel);
                }
                return result;
            }
            else
                return null;

        }
        /// <summary>
        /// Copying into a new Bitmap and disposing the loaded image releases the file, which
        /// Image.FromFile keeps locked while the image lives. Any exception, or Available returning
        /// false, gives null.
        /// </summary>
        public static Image SafeLoadImage(String path)
        {
            Image myImage = null;
            try
            {
                Image img = Image.FromFile(path);
                if (img.Available())
                {
                    myImage = new Bitmap(img);
                    img.Dispose();
                }
            }
            catch (Exception)
            {
            }
            return myImage;
        }


        public static Image ExtractImage(this Image source, Rectangle rectangle)
        {
            Image newImage = new Bitmap(rectangle.Width, rectangle.Height);
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.Clear(Color.FromArgb(0, 0, 0, 0));
                g.DrawImage(source, new Rectangle(0, 0, rectangle.Width, rectangle.Height), rectangle, GraphicsUnit.Pixel);
            }
            return newImage;
        }
        /// <summary>
        /// Loads an image from a file and converts the image to PNG.
        /// </summary>
        /// <param name="filename">The  file.</param>
        /// <returns>The raw bytes of the PNG image</returns>
        public static byte[] LoadImageToPNGBytes(string filename)
        {
            // Re-encodes the file as PNG in memory; any failure while loading or encoding gives
            // null.
            Image image = null;
            try
            {
                using (image = Image.FromFile(filename))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        image.Save(stream, ImageFormat.Png);
                        return stream.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// This is an iterator, so the dialog only opens when enumeration starts and is disposed
        /// when it ends. Cancelling gives an empty sequence, and files that fail to load are
        /// skipped. The caller owns each image it receives.
        /// </summary>
        public static IEnumerable<Image> RequestDotNetSupportedGraphicsFiles(bool multiSelect = true)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // The first filter entry is the one selected by default.
                ofd.Filter = "All Supported Formats|*.jpg;*.png;*.bmp;*.jpeg;*.gif|JPEG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|Portable Network Graphics Files (*.png)|*.png|Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format Files (*.gif)|*.gif|All Files (*.*)|*";
                ofd.Multiselect = multiSelect;
                ofd.Title = "Select graphic file" + (multiSelect ? "s" : "");

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string[] files = ofd.FileNames;

                    for (int i = 0; i < files.Length; i++)
                    {

                        string file = files[i];
                        Image image = SafeLoadImage(file);
                        // if we couldn't get the image, don't fail
                        if (image == null)
                            continue;
                        yield return image;
                    }
                }
            }
        }
    }
}
