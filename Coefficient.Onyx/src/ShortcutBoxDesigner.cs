/*
 * Designer for ShortcutBox that adds nothing to ControlDesigner.
 */
namespace Coefficient.Onyx
{
	using System.Windows.Forms.Design;

	public class ShortcutBoxDesigner : ControlDesigner
	{
		public ShortcutBoxDesigner()
			: base()
		{
		}
	}
}
