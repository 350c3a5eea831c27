using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A set of extension methods for rectangles.
/// </summary>
public static class RectangleExtensions
{
    /// <summary>
    /// "Snaps" this rectangle to the specified rectangle.
    /// </summary>
    /// <param name="sourceRectangle">The source rectangle.</param>
    /// <param name="destRectangle">The destination rectangle.</param>
    /// <returns></returns>
    public static Rectangle Snap(this Rectangle sourceRectangle, Rectangle destRectangle)
    {
        // Check.

        if (sourceRectangle.Width > destRectangle.Width)
        {
            // Shrinking before positioning guarantees the result fits. Width is clamped first so
            // the later edge moves keep the left and top edges inside the destination.
            sourceRectangle.Width = destRectangle.Width;
        }

        if (sourceRectangle.Height > destRectangle.Height)
        {
            sourceRectangle.Height = destRectangle.Height;
        }

        // Position.

        if (sourceRectangle.X < destRectangle.X)
        {
            sourceRectangle.X = destRectangle.X;
        }

        if (sourceRectangle.Y < destRectangle.Y)
        {
            sourceRectangle.Y = destRectangle.Y;
        }

        // The bottom and right checks run after the top and left ones. Because the size has
        // already been clamped, moving back never pushes the top or left edge outside again.
        // Example: dest 0,0,100,100 and source 90,10,30,20 give X 70.
        if (sourceRectangle.Bottom > destRectangle.Bottom)
        {
            sourceRectangle.Y = destRectangle.Bottom - sourceRectangle.Height;
        }

        if (sourceRectangle.Right > destRectangle.Right)
        {
            sourceRectangle.X = destRectangle.Right - sourceRectangle.Width;
        }

        return sourceRectangle;
    }

    /// <summary>
    /// To comma separated string.
    /// </summary>
    /// <param name="rectangle">The rectangle.</param>
    /// <returns></returns>
    public static string ToDelimitedString(this Rectangle rectangle)
    {
        // Uses the current culture's integer formatting, so for example "10,20,300,200".
        return rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height;
    }

    /// <summary>
    /// Modifies the specified rectangle.
    /// </summary>
    /// <param name="rectangle">The rectangle.</param>
    /// <param name="byWidth">Width of the by.</param>
    /// <param name="byHeight">Height of the by.</param>
    /// <param name="byX">The by X.</param>
    /// <param name="byY">The by Y.</param>
    /// <returns></returns>
    public static Rectangle Modify(this Rectangle rectangle, int byWidth, int byHeight, int byX, int byY)
    {
        // Negative deltas can shrink the rectangle; width and height are floored at zero, but X
        // and Y are not limited.
        rectangle.X += byX;
        rectangle.Y += byY;
        rectangle.Width += byWidth;
        rectangle.Height += byHeight;

        if (rectangle.Width < 0)
        {
            rectangle.Width = 0;
        }

        if (rectangle.Height < 0)
        {
            rectangle.Height = 0;
        }

        return rectangle;
    }

    /// <summary>
    /// Computes the offset that will fit the inner rectangle size into the
    /// outer rectangle size with the specifed alignment.
    /// </summary>
    /// <param name="outer">The outer rectangle, or the larger rectangle.</param>
    /// <param name="inner">The inner rectangle, or rectangle to position.</param>
    /// <param name="align">How to align the smaller rectangle in the larger rectangle.</param>
    /// <returns></returns>
    public static Point AlignPosition(this Rectangle outer, Size inner, ContentAlignment align)
    {
        var offset = new Point();

        float innerWidth = inner.Width;
        float innerCenterW = innerWidth / 2.0f;
        float innerHeight = inner.Height;
        float innerCenterH = innerHeight / 2.0f;

        float outerWidth = outer.Width;
        float outerHeight = outer.Height;
        float outerCenterW = outerWidth / 2.0f;
        float outerCenterH = outerHeight / 2.0f;

        // Centring is the default for any alignment not listed below. Example: outer width 100 and
        // inner 30 give 35, the float 35.0 truncated toward zero.
        offset.X = (int)(outerCenterW - innerCenterW);
        offset.Y = (int)(outerCenterH - innerCenterH);

        //// Default is ContentAlignment.MiddleCenter

        if (align == ContentAlignment.BottomCenter)
        {
            // A negative result means the inner size is larger than the outer one; no clamping is
            // applied.
            offset.Y = (int)(outerHeight - innerHeight);
        }
        else if (align == ContentAlignment.BottomLeft)
        {
            offset.X = 0;
            offset.Y = (int)(outerHeight - innerHeight);
        }
        else if (align == ContentAlignment.BottomRight)
        {
            offset.X = (int)(outerWidth - innerWidth);
            offset.Y = (int)(outerHeight - innerHeight);
        }
        else if (align == ContentAlignment.MiddleCenter)
        {
        }
        else if (align == ContentAlignment.MiddleLeft)
        {
            offset.X = 0;
        }
        else if (align == ContentAlignment.MiddleRight)
        {
            offset.X = (int)(outerWidth - innerWidth);
        }
        else if (align == ContentAlignment.TopCenter)
        {
            offset.Y = 0;
        }
        else if (align == ContentAlignment.TopLeft)
        {
            offset.X = 0;
            offset.Y = 0;
        }
        else if (align == ContentAlignment.TopRight)
        {
            offset.X = (int)(outerWidth - innerWidth);
            offset.Y = 0;
        }

        // The offset is calculated relative to outer and then turned into outer's coordinates.
        offset.X += outer.X;
        offset.Y += outer.Y;

        return offset;
    }

    /// <summary>
    /// Normalizes the rectangle from points.
    /// </summary>
    /// <param name="pt1">The PT1.</param>
    /// <param name="pt2">The PT2.</param>
    /// <returns></returns>
    public static Rectangle NormalizeRectangleFromPoints(Point pt1, Point pt2)
    {
        // Swap extremes.
        var temp = 0;
        // Swaps each axis on its own so the result always has a non-negative size from the
        // top-left corner. Example: (50,10) and (20,40) give 20,10,30,30.
        if (pt2.X < pt1.X)
        {
            temp = pt1.X;
            pt1.X = pt2.X;
            pt2.X = temp;
        }

        if (pt2.Y < pt1.Y)
        {
            temp = pt1.Y;
            pt1.Y = pt2.Y;
            pt2.Y = temp;
        }

        return new Rectangle(pt1.X, pt1.Y, pt2.X - pt1.X, pt2.Y - pt1.Y);
    }

    /// <summary>
    /// Snaps the rectangle to rectangle.
    /// </summary>
    /// <param name="area">The area.</param>
    /// <param name="inner">The inner.</param>
    public static Rectangle SnapToRectangle(this Rectangle area, Rectangle inner)
    {
        // Moves the inner rectangle before shrinking it, which is the reverse of Snap. The right
        // and bottom corrections after the shrink still bring it inside the area.
        if (inner.X < area.X)
        {
            inner.X = area.X;
        }

        if (inner.Y < area.Y)
        {
            inner.Y = area.Y;
        }

        if (inner.Width > area.Width)
        {
            inner.Width = area.Width;
        }

        if (inner.Height > area.Height)
        {
            inner.Height = area.Height;
        }

        if (inner.Right > area.Right)
        {
            inner.X = area.Right - inner.Width;
        }

        if (inner.Bottom > area.Bottom)
        {
            inner.Y = area.Bottom - inner.Height;
        }

        return inner;
    }
}
