using System.Windows.Forms;

namespace Coefficient.Onyx
{
    public class UserControlEx : UserControl
    {
        public UserControlEx()
            : base()
        {
            
        }
        // keep the current scroll position instead of scrolling to the active control
        protected override System.Drawing.Point ScrollToControl(Control activeControl)
        {
            // AutoScrollPosition is the current offset, so a focus change leaves the view where it
            // is.
            return AutoScrollPosition;
        }
    }
}
