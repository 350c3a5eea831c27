using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    /// <summary>
    /// A scrollable control for controls that paint their own content at the scroll position, as
    /// ListBoxEx does.
    /// </summary>
    public class ScrollableControlEx : ScrollableControl
    {
        public ScrollableControlEx()
            : base()
        {

        }

        /// <summary>
        /// Scrolling moves no child controls here, so the content is painted again.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        // keep the current scroll position instead of scrolling to the active control
        protected override Point ScrollToControl(Control activeControl)
        {
            return AutoScrollPosition;
        }
    }
}
