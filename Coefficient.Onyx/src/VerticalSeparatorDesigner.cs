using System.Windows.Forms.Design;
namespace Coefficient.Onyx
{
    public class VerticalSeparatorDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                // The designer allows only vertical resizing and moving, so the width stays fixed;
                // Visible draws the selection frame and grab handles.
                return SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.Moveable;
            }
        }
    }
}
