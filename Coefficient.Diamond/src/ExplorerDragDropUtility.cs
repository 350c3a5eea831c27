/*
 * Lets Windows Forms controls accept files dropped from the shell and hands the dropped paths to
 * one hook. AddControl turns on AllowDrop, subscribes the drag handlers and records the control.
 * DragEnter shows a Copy cursor only for file-drop data and notes which mouse buttons were down,
 * and DragDrop passes a non-empty path list to the hook. Dispose walks the recorded controls to
 * undo each subscription.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Coefficient.Jade;

#endregion

namespace Coefficient.Diamond
{
	class ExplorerDragDropUtility : Component, IDisposable
	{
		List<Control> controls = new List<Control>();

		ExplorerDragDropUtilityHook hook;

		/// <summary>
		/// Holds the mouse buttons captured at the last DragEnter and is read through
		/// MouseButtonDrag; it stays Left until a drag first enters.
		/// </summary>
		MouseButtons memberMouseButtonDrag = MouseButtons.Left;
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
				AddControl(control);
		}

		public void AddControl(Control control)
		{
			control.AllowDrop = true;
			control.DragDrop += control_DragDrop;
			control.DragEnter += control_DragEnter;
			controls.Add(control);
		}

		void control_DragEnter(object sender, DragEventArgs e)
		{
			memberMouseButtonDrag = Keyboard.MouseButtonsDown;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		void control_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// The file-drop payload is a string array of paths. It is copied into a list
				// before the hook sees it, and an empty drop never reaches the hook.
				List<string> paths = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop));
				if (paths != null && paths.Count > 0)
					hook.Invoke(this, paths);
			}
		}

		protected override void Dispose(bool disposing)
		{
			foreach (Control control in controls)
			{
				control.AllowDrop = false;
				control.DragDrop -= control_DragDrop;
				control.DragEnter -= control_DragEnter;
			}
			// The component's own cleanup: it leaves its container and raises Disposed.
			base.Dispose(disposing);
		}

		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ExplorerDragDropUtility()
		{
			Dispose(false);
		}
	}
}
