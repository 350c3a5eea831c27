/*
 * Event data holding four objects given to the constructor: the member described, the object
 * edited, and its values before and after the change. The four values are exposed through getters
 * only, and typed as object so that any member kind or value fits.
 */
using System;

namespace Coefficient.Diamond {

    public class ObjectEditorControlFieldChangedEventArgs : EventArgs {

        private object memberFieldPropertyInfo;
        private object memberSelectedObject;
        private object memberOldValue;
        private object memberNewValue;

        /// <summary>
        /// Arguments are stored as given: none is checked for null, and old and new values are not
        /// compared, so they may be equal.
        /// </summary>
        public ObjectEditorControlFieldChangedEventArgs(object fieldPropertyInfo, object selectedObject, object oldValue, object newValue) {
            memberFieldPropertyInfo = fieldPropertyInfo;
            memberNewValue = newValue;
            memberOldValue = oldValue;
            memberSelectedObject = selectedObject;
        }

        public object FieldPropertyInfo {
            get {
                return memberFieldPropertyInfo;
            }
        }

        public object SelectedObject {
            get {
                return memberSelectedObject;
            }
        }

        public object OldValue {
            get {
                return memberOldValue;
            }
        }

        public object NewValue {
            get {
                return memberNewValue;
            }
        }

    }

}
