/*
 * A gradient panel that serves as one page of a VerticalTabControl. Its default text is "TabPage",
 * its gradient angle 270 and its start color white. RepositionInParent fits the page inside the
 * parent's inner panel with a 1-pixel inset. SelectFirstControl moves focus to the focusable child
 * with the lowest TabIndex, or to the page itself. Changing Text asks the parent tab control to
 * measure its tabs again.
 */
#region Using
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
#endregion

namespace Coefficient.Onyx
{
    /// <summary>
    /// provides a design time tab page control for a VerticalTabControl
    /// </summary>
    [Designer(typeof(VerticalTabPageDesigner))]
    [ToolboxItem(false)]
    public class VerticalTabPage : GradientPanel
    {
        private System.ComponentModel.IContainer components = null;

        public VerticalTabPage() : base()
        {
            InitializeComponent();
            Text = "TabPage";
            // These values match the DefaultValue attributes on the Angle and StartColor
            // overrides, so the designer treats them as defaults and does not write them out.
            Angle = 270;
            StartColor = Color.White;
        }

        #region Initialization
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "VerticalTabPage";
            this.Size = new System.Drawing.Size(322, 289);
            this.ResumeLayout(false);
        }
        #endregion

        #region Selection

        public void SelectFirstControl()
        {
            // Only direct children are checked. The strict less-than keeps the earliest child in
            // Controls order on a TabIndex tie. For example, focusable children with TabIndex 3
            // and 1 give focus to the one with 1.
            Control firstControl = null;
            foreach (Control control in Controls)
            {
                if (control.CanFocus)
                {
                    if (firstControl == null || control.TabIndex < firstControl.TabIndex )
                    {
                        firstControl = control;
                    }
                }
            }
            if (firstControl != null)
            {
                firstControl.Focus();
            }
            else
            {
                // With no focusable child, the page itself takes focus.
                Focus();
            }
        }

        #endregion

        #region Position
        internal void RepositionInParent()
        {
            // When the parent is not a VerticalTabControl, the page's bounds stay unchanged.
            if(Parent.Available() && Parent is VerticalTabControl)
            {
                VerticalTabControl myParent = Parent as VerticalTabControl;
                Rectangle shape = myParent.innerPanel.ClientRectangle;
                // ClientRectangle always starts at 0,0, so its location is replaced with the inner
                // panel's position in the parent. For example, an inner panel at (100,10) sized
                // 300x200 gives the page bounds (101,11) and 298x198.
                shape.Location = myParent.innerPanel.Location;
                SetBounds(shape.X + 1, shape.Y + 1, shape.Width - 2, shape.Height - 2);
            }
        }
        #endregion

        #region Properties
        /// <summary>Gets or sets the start color of the Gradient</summary>
        [Category("Appearance"), Description("The start color of the gradient in the control."), DefaultValue(typeof(Color), "White")]
        public override Color StartColor
        {
            // This override and the Angle one only forward to the base class; they exist to carry
            // the designer attributes above them.
            get { return base.StartColor; }
            set { base.StartColor = value; }
        }

        /// <summary>
        /// angle of the gradient
        /// </summary>
        [Category("Appearance"), Description("The angle to render the gradient at."), DefaultValue(270F)]
        public override float Angle
        {
            get { return base.Angle; }
            set { base.Angle = value; }
        }

        /// <summary>
        /// This is the text that appears on the label for the tab
        /// </summary>
        [Category("Appearance"), Description("The text to appear within the tab"), DefaultValue(""),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Text set in the constructor comes before any parent exists. Later changes
                // trigger MeasureTabs, so the parent's tab labels fit the new text.
                VerticalTabControl myParent = Parent as VerticalTabControl;
                if (myParent.Available())
                {
                    myParent.MeasureTabs();
                }
            }
        }
        #endregion
    }
}
