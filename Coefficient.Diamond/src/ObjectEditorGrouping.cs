using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Coefficient.Diamond {

    internal class ObjectEditorGrouping : IDisposable {

        public string GroupName;
        public List<ObjectEditorItem> Items = new List<ObjectEditorItem>();
        public int SortOrder;
        public bool ShowGroupBox;
        public GroupBox GroupBoxControl;

        /// <summary>
        /// Items are disposed before the group box so each item releases its own controls first.
        /// Clearing the reference makes a repeated call skip it. The finalizer leaves the items and
        /// the group box alone: they belong to the UI thread and may still be in use.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposing) {
                return;
            }
            foreach (var item in Items) {
                item.Dispose();
            }
            if (GroupBoxControl != null) {
                GroupBoxControl.Dispose();
                GroupBoxControl = null;
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ObjectEditorGrouping() {
            Dispose(false);
        }

    }

}
