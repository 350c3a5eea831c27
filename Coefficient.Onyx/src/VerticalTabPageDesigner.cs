/*
 * Design-time designer for VerticalTabPage that offers a "Remove Tab Page" verb and hides the
 * selection glyphs. The removal runs inside a designer transaction, with change notifications
 * around it, so the designer treats it as one change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Coefficient.Onyx
{
    // a designer attached to the class
    public class VerticalTabPageDesigner : ParentControlDesigner
    {
        // verb handler to let user remove page
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on each read, with one verb that calls RemovePage.
                return new DesignerVerbCollection()
                {
                    new DesignerVerb("Remove Tab Page", RemovePage)
                };
            }
        }

        // remove page handler
        private void RemovePage(object sender, EventArgs e)
        {
            var page = Control as VerticalTabPage;
            var host = (IDesignerHost)GetService(typeof(IDesignerHost));
            var changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            var transaction = host.CreateTransaction("Remove Tab Page");
            // Inside a VerticalTabControl, the page is removed from both Pages and Controls
            // between the parent's change notifications. DestroyComponent then removes it from the
            // design host. A page with any other parent is only disposed, with notifications
            // raised on the page itself.
            if (page.Parent is VerticalTabControl)
            {
                var parent = page.Parent as VerticalTabControl;
                changeService.OnComponentChanging(parent, null);
                parent.Pages.Remove(page);
                parent.Controls.Remove(page);
                changeService.OnComponentChanged(parent, null, null, null);
                host.DestroyComponent(page);
            }
            else
            {
                changeService.OnComponentChanging(page, null);
                page.Dispose();
                changeService.OnComponentChanged(page, null, null, null);
            }
            // Committing closes the transaction opened above.
            transaction.Commit();
        }

        // clear the glyphs out
        public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType)
        {
            // Clearing the base glyphs means no selection or resize adornments are drawn for the
            // page.
            var glyphs = base.GetGlyphs(selectionType);
            glyphs.Clear();
            return glyphs;
        }
    }
}
