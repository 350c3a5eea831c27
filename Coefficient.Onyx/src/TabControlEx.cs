namespace Coefficient.Onyx
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A tab control that refreshes itself whenever it is resized.
	/// </summary>
	public class TabControlEx : TabControl
	{
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Refresh invalidates the whole control and paints it at once, not only the areas a
			// resize exposes.
			this.Refresh();
		}
	}
}
