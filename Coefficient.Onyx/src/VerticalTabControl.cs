using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    /// <summary>
    /// A tab control with its tabs in a strip down the left side; the active VerticalTabPage fills
    /// the inner panel beside the strip.
    /// </summary>
    public class VerticalTabControl : UserControl
    {
        public VerticalTabControl()
        {
            this.memberPages = new VerticalTabPageCollection(this);

            this.SuspendLayout();
            this.tabs = new VerticalTabControlTabs();
            this.tabs.Location = new Point(0, 0);
            this.tabs.Resize += (sender, e) => LayoutInnerPanel();
            this.innerPanel = new BorderedPanel();
            this.innerPanel.PixelBorderColor = this.tabs.BorderColor;
            this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.tabs);
            this.Size = new Size(400, 300);
            this.ResumeLayout(false);
            LayoutInnerPanel();
        }

        #region Properties

        private VerticalTabPageCollection memberPages;
        /// <summary>
        /// The pages, in the order of their tabs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VerticalTabPageCollection Pages
        {
            get { return memberPages; }
        }

        private int memberPageIndex = -1;
        /// <summary>
        /// The index of the active page; -1 when there is none.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageIndex
        {
            get { return memberPageIndex; }
            set
            {
                memberPageIndex = (value >= 0 && value < memberPages.Count) ? value : -1;
                VerticalTabPage active = ActiveVerticalTabPage;

                if (active != null && !this.Controls.Contains(active))
                {
                    this.Controls.Add(active);
                }

                // Only the active page shows, including over pages taken out of Pages.
                foreach (Control control in this.Controls)
                {
                    if (control is VerticalTabPage)
                    {
                        control.Visible = ReferenceEquals(control, active);
                    }
                }

                if (active != null)
                {
                    active.RepositionInParent();
                    active.BringToFront();
                }
                this.tabs.Refresh();
            }
        }

        /// <summary>
        /// The active page, or null.
        /// </summary>
        [Browsable(false)]
        public VerticalTabPage ActiveVerticalTabPage
        {
            get { return memberPageIndex >= 0 && memberPageIndex < memberPages.Count ? memberPages[memberPageIndex] : null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the page and focuses its first control, as a click on its tab does.
        /// </summary>
        public void ActivatePage(VerticalTabPage page)
        {
            this.PageIndex = memberPages.IndexOf(page);
            if (page != null && this.PageIndex > -1)
            {
                // A page shown for the first time needs its controls' handles before they take focus.
                page.CreateControl();
                page.SelectFirstControl();
            }
        }

        /// <summary>
        /// Measures the tabs again, after pages or their texts change.
        /// </summary>
        public void MeasureTabs()
        {
            this.tabs.MeasureButtons();
            LayoutInnerPanel();
        }

        /// <summary>
        /// The inner panel takes the space right of the tab strip; the active page is fitted in it.
        /// </summary>
        private void LayoutInnerPanel()
        {
            if (this.innerPanel == null)
                return;

            int left = this.tabs.Width - 1;
            this.innerPanel.SetBounds(left, 0, Math.Max(0, this.ClientSize.Width - left), this.ClientSize.Height);
            if (ActiveVerticalTabPage != null)
            {
                ActiveVerticalTabPage.RepositionInParent();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutInnerPanel();
        }

        /// <summary>
        /// A page placed on the control, as the designer does, joins Pages.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            VerticalTabPage page = e.Control as VerticalTabPage;
            if (page != null && !memberPages.Contains(page))
            {
                memberPages.Add(page);
                // Only the active page shows, as for a page added through Pages.
                page.Visible = ReferenceEquals(page, ActiveVerticalTabPage);
            }
        }

        #endregion

        #region Variables

        private VerticalTabControlTabs tabs;
        internal BorderedPanel innerPanel;

        #endregion
    }
}
