/*
 * A Panel whose ScrollToControl returns the current AutoScrollPosition, so giving focus to a child
 * never scrolls the panel.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Coefficient.Onyx
{
    public class PanelEx : Panel
    {
        public PanelEx()
            : base()
        {

        }
        #region Auto Scroll Position
        protected override Point ScrollToControl(Control activeControl)
        {
            return AutoScrollPosition;
        }
        #endregion
    }
}
