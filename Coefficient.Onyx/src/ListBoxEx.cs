using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Coefficient.Jade;

namespace Coefficient.Onyx
{
	/// <summary>
		/// Provides an ownerdraw list box replacement.
		/// </summary>
		public class ListBoxEx : ScrollableControlEx
		{
			#region Static Members

			/// <summary>
			/// One instance is shared by every list, so state set on it is seen everywhere.
			/// </summary>
			private static ListBoxExRenderer memberDefaultRenderer = new ListBoxExRenderer();

			/// <summary>
			/// Gets the <see cref="ListBoxExRenderer">renderer</see> used to draw every <see cref="ListBoxEx"/> where
			/// the custom renderer has not been specifically set.
			/// </summary>
			/// <value>The default <see cref="ListBoxExRenderer"/>.</value>
			public static ListBoxExRenderer DefaultRenderer
			{
				get { return (memberDefaultRenderer); }
			}

			#endregion

			#region Fields, Properties and Events

			private ListBoxExItemCollection memberItems;
			private bool memberReadOnly;
			/// <summary>
			/// Pixel offset of the first visible item's top edge, zero or negative, saved by
			/// OnPaint for hit-testing.
			/// </summary>
			private int lastYOffset;
			private bool updating;
			private bool requiresRemeasure = true;

			/// <summary>
			/// Index of the first visible item from the last paint, or -1 before any paint or after
			/// a collection change; GetItemIndexAtPoint and GetItemBounds return nothing until the
			/// next paint.
			/// </summary>
			private int lastItemIndex = -1;
			private int lastItemMouseOver = -1;
			private int mouseDownOnItem = -1;
			/// <summary>
			/// True while the pointer is over no item, so the next item it reaches gets
			/// OnMouseEnter.
			/// </summary>
			private bool mouseInDeadSpace = true;

			/// <summary>
			/// Gets the collection of items.
			/// </summary>
			/// <value>The <see cref="ListBoxExItemCollection"/> of items.</value>
			public ListBoxExItemCollection Items
			{
				get { return (memberItems); }
			}

			/// <summary>
			/// Gets or sets the zero-based index of the currently selected item in this <see cref="ListBoxEx"/>.
			/// </summary>
			/// <value>
			/// The zero-based index of the currently selected item. A value of -1 indicates that no item is selected.
			/// </value>
			/// <exception cref="IndexOutOfRangeException">
			/// The value is less than -1 or greater than the index of the last item in the collection.
			/// </exception>
			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int SelectedIndex
			{
				get { return (memberSelectedIndex); }

				set
				{
					// -1 clears the selection; anything else must be a valid index. Both the old
					// and the new item are repainted.
					if (value > -2 && value < memberItems.Count)
					{
						if (memberSelectedIndex != -1)
						{
							InvalidateItem(memberSelectedIndex);
						}

						memberSelectedIndex = value;
						InvalidateItem(value);
					}
					else
					{
						throw (new IndexOutOfRangeException());
					}
				}
			}

			private int memberSelectedIndex = -1;

			
			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Obsolete("This property is no longer supported.")]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public bool AutoScroll
			{
				// These members hide the base scroll properties so callers can't disturb the
				// scrolling the control drives through base.AutoScrollMinSize.
				get { return (false); }
				set { }
			}

			/// <summary>
			/// Gets or sets the size of the AutoScrollMargin.
			/// </summary>
			/// <value>A <see cref="T:System.Drawing.Size"/> that represents the dimensions of the automatic scrolling 
			/// margin in pixels.</value>
			/// <exception cref="T:System.ArgumentException">The <see cref="P:System.Drawing.Size.Height"/> and 
			/// <see cref="P:System.Drawing.Size.Width"/> values of the assigned <see cref="T:System.Drawing.Size"/> are 
			/// less than 0.</exception>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Obsolete("This property is no longer supported.")]
			public bool AutoScrollMargin
			{
				get { return (false); }
				set { }
			}

			/// <summary>
			/// Gets or sets the minimum size of the auto-scroll region.
			/// </summary>
			/// <value>The minimum <see cref="T:System.Drawing.Size"/> of the auto-scroll region. The 
			/// <see cref="P:System.Drawing.Size.Height"/> and <see cref="P:System.Drawing.Size.Width"/> values must be 
			/// greater than 0.</value>
			/// <exception cref="T:System.ArgumentException">The <see cref="P:System.Drawing.Size.Height"/> and 
			/// <see cref="P:System.Drawing.Size.Width"/> values of the assigned <see cref="T:System.Drawing.Size"/> are 
			/// less than 0.</exception>
			[Obsolete("This property is no longer supported.")]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public bool AutoScrollMinSize
			{
				get { return (false); }
				set { }
			}

			/// <summary>
			/// Gets or sets the location of the auto-scroll position.
			/// </summary>
			/// <value>A <see cref="T:System.Drawing.Point"/> that represents the location of the auto-scroll position
			/// in pixels.</value>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Obsolete("This property is no longer supported.")]
			[Browsable(false)]
			public bool AutoScrollOffset
			{
				get { return (false); }
				set { }
			}

			
			[Obsolete("This property is no longer supported.")]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Browsable(false)]
			public bool AutoScrollPosition
			{
				get { return (false); }
				set { }
			}
			

			/// <summary>
			/// Gets or sets whether or not the control can take selection.
			/// </summary>
			/// <value>If <c>true</c>, the item selection is disabled.</value>
			[Category("Appearance"), Description("Gets or sets whether or not the control can take selection")]
			[DefaultValue(false)]
			public bool ReadOnly
			{
				get { return (memberReadOnly); }
				// Only stops the hover, focus and selection flags from reaching the renderer;
				// clicks still change SelectedIndex.
				set { memberReadOnly = value; }
			}


			#endregion




		#region Construction / Deconstruction

			/// <summary>
			/// Initializes a new instance of the <see cref="ListBoxEx"/> class.
			/// </summary>
			public ListBoxEx()
			{
				DoubleBuffered = true;

				// Opaque with UserPaint means OnPaint must cover the whole client area, which is
				// why it fills the space below the last item.
				SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
					ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

				memberItems = new ListBoxExItemCollection(this);

				// Scrolling comes from the base class; OnPaint sets the scroll height from the
				// measured items.
				base.AutoScroll = true;
			}

		#endregion

			/// <summary>
			/// This is an internal method and not meant to be called directly.
			/// </summary>
			internal void CollectionUpdateInternal()
			{
				// Indexes kept from before the change may no longer point at the same item, or any
				// item, so all are dropped.
				mouseDownOnItem = -1;
				mouseInDeadSpace = true;
				lastItemMouseOver = -1;
				lastItemIndex = -1;

				// A selection past the new end is cleared; a still-valid index stays even if it
				// now refers to a different item.
				if (memberSelectedIndex < -1 || memberSelectedIndex >= memberItems.Count)
				{
					memberSelectedIndex = -1;
				}

				requiresRemeasure = true;

				if (!updating) Refresh();
			}

			/// <summary>
			/// Returns the total height of all items, with Spacing between them but not after the
			/// last. With heights 20, 20, 20 and spacing 2 it gives 64.
			/// </summary>
			private int MeasureAllItems(Graphics graphics)
			{
				Size clientSize = this.ClientSize;
				int totalHeight = 0;

				//Calculate how high the space is that we need to fit all of the ListBoxExItems, including 
				//the spacing after every item.

				ListBoxExRenderer renderer = null;

				foreach (ListBoxExItem item in memberItems)
				{
					renderer = item.Renderer;
					int height = item.Measure(graphics, this, clientSize);
					totalHeight += (height + renderer.Spacing);
				}

				//Remove the trailing spacing, which should not be rendered.
				if (totalHeight > 0)
				{
					// Uses the last item's renderer spacing, matching OnPaint, which draws no
					// separator after the last item.
					totalHeight -= renderer.Spacing;
				}

				return (totalHeight);
			}

			/// <summary>
			/// Gets the index of the item at a given point.
			/// If the item can be found, does not consider <see cref="ListBoxExRenderer.Spacing"/> of any items.
			/// </summary>
			/// <param name="point">The <see cref="Point"/> at which to scan.</param>
			/// <returns>The index of the item at the point, or -1 if no item could be found.</returns>
			public int GetItemIndexAtPoint(Point point)
			{
				if (lastItemIndex == -1)
				{
					return (-1);
				}

				Size clientSize = this.ClientSize;
				int y = point.Y;
				int currentYPosition = this.lastYOffset;

				for (int i = lastItemIndex; i < memberItems.Count; i++)
				{
					ListBoxExItem item = memberItems[i];

					if (y >= currentYPosition && y < currentYPosition + item.Height)
					{
						return (i);
					}

					currentYPosition += item.Height;

					if (y >= currentYPosition && y < currentYPosition + item.Renderer.Spacing)
					{
						return (-1);
					}

					currentYPosition += item.Renderer.Spacing;

					// Stops once past the bottom edge, so points below the visible items return
					// -1.
					if (currentYPosition > clientSize.Height)
					{
						break;
					}
				}

				return (-1);
			}

			/// <summary>
			/// Gets the bounds of an item's physical appearance in client coordinates.
			/// </summary>
			/// <param name="index">The index of the item to get the bounds of.</param>
			/// <returns>The bounds of the item in client coordinates.</returns>
			public Rectangle GetItemBounds(int index)
			{
				if (lastItemIndex == -1)
				{
					return (Rectangle.Empty);
				}

				Size clientSize = this.ClientSize;
				int currentYPosition = this.lastYOffset;

				for (int i = lastItemIndex; i < memberItems.Count; i++)
				{
					ListBoxExItem item = memberItems[i];

					if (i == index)
					{
						return (new Rectangle(0, currentYPosition, this.ClientSize.Width, item.Height));
					}

					currentYPosition += item.Height + item.Renderer.Spacing;

					if (currentYPosition > clientSize.Height)
					{
						break;
					}
				}

				return (Rectangle.Empty);
			}

			/// <summary>
			/// Finds the index of an item given the y position of a point on the list.
			/// </summary>
			private Point FindStartingItem(int y)
			{
				if (memberItems.Count == 0)
				{
					return (new Point(-1, 0));
				}

				// At the top, the result is item 0 at offset 0, the same as Point.Empty.
				if (y == 0)
				{
					return (Point.Empty);
				}

				int counter = 0;

				for (int i = 0; i < memberItems.Count; i++)
				{
					ListBoxExItem item = memberItems[i];

					if (y >= counter && y < counter + item.Height)
					{
						return (new Point(i, y - counter));
					}

					counter += item.Height;

					if (y >= counter && y < counter + item.Renderer.Spacing)
					{
						return (new Point(i, y - (counter - item.Height)));
					}

					counter += item.Renderer.Spacing;
				}

				// A scroll offset past all items means nothing is visible.
				return (new Point(-1, 0));
			}

			private void InvalidateItem(int index)
			{
				Rectangle itemBounds = GetItemBounds(index);

				// Items that are off screen are skipped, so nothing is repainted for them.
				if (itemBounds != Rectangle.Empty)
				{
					using (Region invalidRegion = new Region(itemBounds))
					{
						Invalidate(invalidRegion);
					}
				}
			}

			internal ListBoxExItemFlags CreateFlags(int itemIndex)
			{
				ListBoxExItemFlags flags = ListBoxExItemFlags.None;

				// A read-only list shows no hover, focus or selection look, only the disabled
				// state.
				if (!memberReadOnly)
				{
					if (lastItemMouseOver == itemIndex)
					{
						flags |= ListBoxExItemFlags.MouseOver;
					}

					if (this.Focused)
					{
						flags |= ListBoxExItemFlags.Focused;
					}

					if (itemIndex == memberSelectedIndex)
					{
						flags |= ListBoxExItemFlags.Selected;
					}
				}

				if (!this.Enabled)
				{
					flags |= ListBoxExItemFlags.Disabled;
				}

				return (flags);
			}

			#region Methods

			/// <summary>
			/// Suspends invalidation.
			/// </summary>
			public void BeginUpdate()
			{
				updating = true;
			}

			/// <summary>
			/// Resumes invalidation.
			/// </summary>
			public void EndUpdate()
			{
				// Refreshes even if nothing changed, and updating is a plain flag, so nested Begin
				// and End calls do not stack.
				updating = false;
				Refresh();
			}

			#endregion

			#region Messages

			#region Layout

			/// <summary>
			/// Handles the resizing of the ListBoxEx.  Force it to recalculate metrics on next drawing.
			/// </summary>
			/// <param name="e">A <see cref="EventArgs">System.EventArgs</see> that contains the event data.</param>
			protected override void OnResize(EventArgs e)
			{
				// Items may measure differently at the new client size, so the next paint
				// remeasures and resizes the scroll area.
				requiresRemeasure = true;
				base.OnResize(e);
			}

			#endregion

			#region Input

			protected override void OnMouseWheel(MouseEventArgs e)
			{
				base.OnMouseWheel(e);
				// Lets the scroll repaint finish first, so hit-testing below uses the new
				// lastYOffset and lastItemIndex.
				Application.DoEvents();
				Point pt = this.PointToClient(MousePosition);
				// The wheel moves the items under a still pointer, so a synthetic move updates the
				// hover state.
				OnMouseMove(new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, pt.X, pt.Y, 0));
			}

			#region Painting

			/// <summary>
			/// Draws the items.
			/// </summary>
			/// <param name="e">A <see cref="PaintEventArgs"/> that contains information about the control to paint.</param>
			protected override void OnPaint(PaintEventArgs e)
			{
				Size clientSize = this.ClientSize;

				if (requiresRemeasure)
				{
					int totalHeight = MeasureAllItems(e.Graphics);
					// Only the height is given; width 0 keeps the horizontal scroll bar off.
					base.AutoScrollMinSize = new Size(0, totalHeight);
				}

				// AutoScrollPosition.Y is zero or negative while scrolled, so its absolute value
				// is the distance scrolled down.
				int autoScrollYPosition = Math.Abs(base.AutoScrollPosition.Y);

				Point startingItem = FindStartingItem(autoScrollYPosition);
				lastItemIndex = startingItem.X;
				// Negative, so the first item's top may be hidden above the client area.
				lastYOffset = -startingItem.Y;

				int currentYPosition = lastYOffset;
				ListBoxExItem item;

				if (startingItem.X > -1)
				{
					for (int i = startingItem.X; i < memberItems.Count; i++)
					{
						item = memberItems[i];
						item.Draw(e.Graphics, this, currentYPosition, clientSize, i);
						currentYPosition += item.Height;

						// No separator after the last item, matching the height from
						// MeasureAllItems.
						if (i != memberItems.Count - 1)
						{
							item.DrawSeparator(e.Graphics, this, currentYPosition, clientSize);
							currentYPosition += item.Renderer.Spacing;
						}

						// Painting stops at the first item that reaches past the bottom edge, and
						// the hit-test methods use the same limit.
						if (currentYPosition > clientSize.Height)
						{
							break;
						}
					}
				}

				// With Opaque set nothing else clears this area; when items fill the view its
				// height is zero or negative and nothing is drawn.
				Rectangle remainingSpace = new Rectangle(0, currentYPosition, clientSize.Width, (clientSize.Height - currentYPosition));

				using (SolidBrush backColorBrush = new SolidBrush(this.BackColor))
				{
					e.Graphics.FillRectangle(backColorBrush, remainingSpace);
				}
			}

			#endregion

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);

				// While any button is held, hover and enter/leave events are skipped, so the hover
				// index stays fixed during a drag.
				if	(
					Coefficient.Jade.Keyboard.IsKeyPressed(Keys.LButton)	||
					Coefficient.Jade.Keyboard.IsKeyPressed(Keys.RButton)	||
					Coefficient.Jade.Keyboard.IsKeyPressed(Keys.MButton)
					)
				{
					//Don't process mouse over when a mouse button is down.  Causes glitchy scrolling, etc.
					return;
				}

				int index = GetItemIndexAtPoint(e.Location);

				if (index != -1)
				{
					ListBoxExItem item = memberItems[index];
					Rectangle itemBounds = GetItemBounds(index);

					// Moving straight from one item to another sends leave to the old item before
					// enter to the new one.
					if (lastItemMouseOver > -1)
					{
						ListBoxExItem lastItem = memberItems[lastItemMouseOver];

						if (lastItemMouseOver != index)
						{
							ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(Point.Empty, lastItem);
							lastItem.Renderer.OnMouseLeave(args);

							if (args.RepaintItem)
							{
								InvalidateItem(lastItemMouseOver);
							}
						}
					}

					if (mouseInDeadSpace || (lastItemMouseOver > -1 && lastItemMouseOver != index))
					{
						ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(new Point(e.X, (e.Y - itemBounds.Y)), item);
						item.Renderer.OnMouseEnter(args);

						if (args.RepaintItem)
						{
							InvalidateItem(index);
						}

						// Cancel from OnMouseEnter skips OnMouseMove and leaves mouseInDeadSpace
						// and the hover index unchanged, so enter is raised again on the next
						// move.
						if (args.Cancel)
						{
							this.Update();
							return;
						}
					}

					mouseInDeadSpace = false;

					ListBoxExMouseEventArgs moveArgs = new ListBoxExMouseEventArgs(new Point(e.X, (e.Y - itemBounds.Y)), item);
					item.Renderer.OnMouseMove(moveArgs);
					lastItemMouseOver = index;

					if (moveArgs.RepaintItem)
					{
						InvalidateItem(index);
					}

					// Paints the invalidated items right away so the hover look keeps up with the
					// pointer.
					this.Update();
				}
				else
				{
					mouseInDeadSpace = true;

					if (lastItemMouseOver > -1)
					{
						ListBoxExItem lastItem = memberItems[lastItemMouseOver];

						ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(Point.Empty, lastItem);
						lastItem.Renderer.OnMouseLeave(args);

						if (args.RepaintItem)
						{
							InvalidateItem(lastItemMouseOver);
						}

						lastItemMouseOver = -1;
					}
				}
			}

			protected override void OnMouseLeave(EventArgs e)
			{
				base.OnMouseLeave(e);

				if (lastItemMouseOver > -1)
				{
					ListBoxExItem lastItem = memberItems[lastItemMouseOver];

					ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(Point.Empty, lastItem);
					lastItem.Renderer.OnMouseLeave(args);

					if (args.RepaintItem)
					{
						InvalidateItem(lastItemMouseOver);
					}

					lastItemMouseOver = -1;
				}

				this.Update();
			}

			protected override void OnMouseEnter(EventArgs e)
			{
				base.OnMouseEnter(e);
				Point curPos = this.PointToClient(MousePosition);

				int index = GetItemIndexAtPoint(curPos);

				if (index > -1)
				{
					ListBoxExItem item = memberItems[index];

					// The enter location here is always Point.Empty, unlike in OnMouseMove.
					ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(Point.Empty, item);
					item.Renderer.OnMouseEnter(args);

					if (args.RepaintItem)
					{
						InvalidateItem(index);
					}

					lastItemMouseOver = index;
				}

				this.Update();
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				int index = GetItemIndexAtPoint(e.Location);

				if (index != -1)
				{
					ListBoxExItem item = memberItems[index];
					Rectangle itemBounds = GetItemBounds(index);

					ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(new Point(e.X, (e.Y - itemBounds.Y)), item);
					item.Renderer.OnMouseDown(args);

					if (args.RepaintItem)
					{
						InvalidateItem(index);
					}

					// Set before the Cancel check, so OnMouseUp still goes to this item even if
					// selection was cancelled.
					mouseDownOnItem = index;

					if (args.Cancel)
					{
						this.Update();
						return;
					}

					// Selection changes on button down for any mouse button; the renderer can stop
					// it only by setting Cancel.
					SelectedIndex = index;
				}
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);

				if (mouseDownOnItem != -1)
				{
					// Mouse up goes to the item that got mouse down, even if the pointer has
					// moved; the location may be outside that item's bounds.
					ListBoxExItem item = memberItems[mouseDownOnItem];
					Rectangle itemBounds = GetItemBounds(mouseDownOnItem);

					ListBoxExMouseEventArgs args = new ListBoxExMouseEventArgs(new Point(e.X, (e.Y - itemBounds.Y)), item);
					item.Renderer.OnMouseUp(args);

					if (args.RepaintItem)
					{
						InvalidateItem(mouseDownOnItem);
					}

					mouseDownOnItem = -1;

					if (args.Cancel)
					{
						this.Update();
					}
				}
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);

				// All these keys are accepted but do nothing yet.
				switch (e.KeyCode)
				{
					case Keys.PageUp:
						break;

					case Keys.PageDown:
						break;

					case Keys.End:
						break;

					case Keys.Home:
						break;

					case Keys.Left:
						break;

					case Keys.Up:
						break;

					case Keys.Right:
						break;

					case Keys.Down:
						break;
				}
			}

			#region Focus

			/// <summary>
			/// Raises the GotFocus event.
			/// </summary>
			/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
			protected override void OnGotFocus(EventArgs e)
			{
				base.OnGotFocus(e);
			}

			/// <summary>
			/// This member overrides <see cref="Control.OnLostFocus"/>.
			/// </summary>
			protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus(e);
			}

			#endregion

			#endregion

			#endregion
		}
}
