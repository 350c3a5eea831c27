/// <summary>
/// Size is a struct, so the parameter is a copy and the caller's value is left as it was.
/// </summary>
public static class SizeExtensions
{
	/// <summary>
	/// Modifies the current size and returns it. This method does not
	/// change the original size struct.
	/// </summary>
	/// <param name="size">The size struct to modify.</param>
	/// <param name="byWidth">The difference in pixels of width.</param>
	/// <param name="byHeight">The difference in pixels of height.</param>
	/// <returns>Returns a modified copy of the original size.</returns>
	public static System.Drawing.Size Modify(this System.Drawing.Size size, int byWidth, int byHeight)
	{
		// Example: 100x50 modified by (10, -5) gives 110x45; results may go negative.
		size.Width += byWidth;
		size.Height += byHeight;
		return size;
	}
}
