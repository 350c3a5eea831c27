using System.Windows.Forms.Design;
namespace Coefficient.Onyx
{
    public class HorizontalSeparatorDesigner : ControlDesigner
    {
        /// <summary>
        /// The designer allows only horizontal resizing and moving, so the height stays fixed;
        /// Visible draws the selection frame and grab handles.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable | SelectionRules.Moveable;
            }
        }
    }
}
