/*
 * Adds shell file drag-and-drop to any number of WinForms controls and passes the dropped file
 * paths to one hook delegate. Each added control gets AllowDrop and shared DragEnter/DragDrop
 * handlers. DragEnter stores the value of Keyboard.MouseButtonsDown and accepts only file-drop
 * data, as a copy. DragDrop turns the path array into a list and calls the hook when it holds at
 * least one path. Disposing detaches the handlers from every added control and turns AllowDrop off
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Coefficient.Jade;
using System.ComponentModel;

namespace Coefficient.Onyx
{
    public class ExplorerDragDropUtility : Component, IDisposable
    {
        private List<Control>
            controls = new List<Control>();
        private ExplorerDragDropUtilityHook
            hook = null;

        // the mouse buttons that were down when the drag entered
        private MouseButtons
            memberMouseButtonDrag = MouseButtons.Left;

        /// <summary>
        /// Holds the buttons read at the most recent DragEnter, and Left before any drag; the hook
        /// can read it through its dragDrop argument while handling the drop.
        /// </summary>
        public MouseButtons MouseButtonDrag
        {
            get { return memberMouseButtonDrag; }
        }

        public ExplorerDragDropUtility(ExplorerDragDropUtilityHook hook)
        {
            this.hook = hook;
        }
        public ExplorerDragDropUtility(ExplorerDragDropUtilityHook hook, Control control)
        {
            this.hook = hook;
            AddControl(control);
        }
        public ExplorerDragDropUtility(ExplorerDragDropUtilityHook hook, params Control[] controls)
        {
            this.hook = hook;
            foreach (Control control in controls)
            {
                AddControl(control);
            }
        }

        // add a control
        public void AddControl(Control control)
        {
            // Without AllowDrop the control raises no drag events. There is no duplicate check, so
            // adding the same control twice subscribes twice and the hook runs twice per drop.
            control.AllowDrop = true;
            control.DragDrop +=new DragEventHandler(control_DragDrop);
            control.DragEnter += new DragEventHandler(control_DragEnter);
            controls.Add(control);
        }

        private void control_DragEnter(object sender, DragEventArgs e)
        {
            memberMouseButtonDrag = Keyboard.MouseButtonsDown;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            // Any data without a file list gets None, which refuses the drop, so DragDrop is not
            // raised for it.
            e.Effect = DragDropEffects.None;
        }
        private void control_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // handle the files and send it to the payload
                var files = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop));
                if(files != null && files.Count > 0)
                {
                    // The hook receives this utility, so one hook can serve several utilities and
                    // can read MouseButtonDrag.
                    hook(this, files);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Reverses AddControl for each control in the list: the handlers are removed and
            // dropping is turned off.
            foreach(var control in controls)
            {
                control.AllowDrop = false;
                control.DragDrop -= control_DragDrop;
                control.DragEnter -= control_DragEnter;
            }
            // The component's own cleanup: it leaves its container and raises Disposed.
            base.Dispose(disposing);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~ExplorerDragDropUtility()
        {
            Dispose(false);
        }
    }
    /// <summary>
    /// Called with the utility that took the drop and a list of one or more dropped paths.
    /// </summary>
    public delegate void ExplorerDragDropUtilityHook(ExplorerDragDropUtility dragDrop, List<string> files);
}
