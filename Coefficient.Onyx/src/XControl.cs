/*
 * A lightweight element that is not a window: it holds bounds, colors and flags, and is drawn onto
 * an XSurface. The surface is not a parent window, so input arrives through the protected internal
 * On* methods, which raise the public events. ForeColor keeps a cached brush and pen for
 * subclasses to draw with, and replaces both when the color changes. Setting Location, Size,
 * BackColor or Visible only stores the value. A caller must call Refresh to repaint, and Refresh
 * works only once memberSurface has been set from within the assembly, since this class never
 * assigns it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Coefficient.Onyx
{
    #region XControl
    public class XControl
    {
        #region member variables
        Color memberBackColor = SystemColors.Control;
        Color memberForeColor = Color.White;
        bool memberEnabled = true;

        public event MouseEventHandler MouseDown;
        /// <summary>
        /// This is protected internal so the surface code in this assembly can forward mouse input.
        /// Each On* method raises its event only when it has subscribers.
        /// </summary>
        protected internal virtual void OnMouseDown(MouseEventArgs args)
        {
            if (MouseDown != null)
                MouseDown(this, args);
        }

        public event MouseEventHandler MouseUp;
        protected internal virtual void OnMouseUp(MouseEventArgs args)
        {
            if (MouseUp != null)
                MouseUp(this, args);
        }

        public event MouseEventHandler MouseMove;
        protected internal virtual void OnMouseMove(MouseEventArgs args)
        {
            if (MouseMove != null)
                MouseMove(this, args);
        }

        public event MouseEventHandler MouseWheel;
        protected internal virtual void OnMouseWheel(MouseEventArgs args)
        {
            if (MouseWheel != null)
                MouseWheel(this, args);
        }

        public event MouseEventHandler MouseClick;
        protected internal virtual void OnMouseClick(MouseEventArgs args)
        {
            if (MouseClick != null)
                MouseClick(this, args);
        }

        public event MouseEventHandler MouseDoubleClick;
        protected internal virtual void OnMouseDoubleClick(MouseEventArgs args)
        {
            if (MouseDoubleClick != null)
                MouseDoubleClick(this, args);
        }

        public event EventHandler MouseEnter;
        /// <summary>
        /// The enter and leave events carry no mouse data, so EventArgs.Empty is passed.
        /// </summary>
        protected internal virtual void OnMouseEnter()
        {
            if (MouseEnter != null)
                MouseEnter(this, EventArgs.Empty);
        }

        public event EventHandler MouseLeave;
        protected internal virtual void OnMouseLeave()
        {
            if (MouseLeave != null)
                MouseLeave(this, EventArgs.Empty);
        }

        /// <summary>
        /// This is internal so assembly code can move the control without the property; neither
        /// setter triggers a repaint.
        /// </summary>
        internal Point memberLocation;
        public Point Location
        {
            set { memberLocation = value; }
            get { return this.memberLocation; }
        }

        internal Size memberSize;
        public Size Size
        {
            set { memberSize = value; }
            get { return this.memberSize; }
        }

        /// <summary>
        /// Combines the two fields; for example, Location (10,5) with Size (40,20) covers x 10 to
        /// 49 and y 5 to 24.
        /// </summary>
        public Rectangle Rectangle
        {
            set { Location = value.Location; Size = value.Size; }
            get { return new System.Drawing.Rectangle(memberLocation, memberSize); }
        }

        public Color BackColor
        {
            set { memberBackColor = value; }
            get { return this.memberBackColor; }
        }

        public event EventHandler ForeColorChanged;
        protected virtual void OnForeColorChanged()
        {
            if (ForeColorChanged != null)
                ForeColorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The constructor creates these from the default white, and ForeColor replaces them, so
        /// subclasses can draw with them directly.
        /// </summary>
        protected SolidBrush foreColorBrush;

        protected Pen foreColorPen;

        public Color ForeColor
        {
            get { return memberForeColor; }
            set
            {
                // Assigning the same color skips reallocating the brush and pen, and skips raising
                // the event.
                if (memberForeColor != value)
                {
                    memberForeColor = value;
                    if (this.foreColorBrush != null)
                    {
                        // The old GDI objects are disposed before being replaced, so their handles
                        // are not leaked.
                        this.foreColorBrush.Dispose();
                    }
                    this.foreColorBrush = new SolidBrush(value);

                    if (this.foreColorPen != null)
                    {
                        this.foreColorPen.Dispose();
                    }
                    this.foreColorPen = new Pen(value);

                    OnForeColorChanged();
                }
            }
        }

        internal bool memberClickThrough = false;
        public bool ClickThrough
        {
            set { memberClickThrough = value; }
            get { return memberClickThrough; }
        }

        public event EventHandler EnabledChanged;
        protected virtual void OnEnabledChanged()
        {
            if (EnabledChanged != null)
                EnabledChanged(this, EventArgs.Empty);
        }

        public bool Enabled
        {
            get { return memberEnabled; }
            set
            {
                // EnabledChanged fires only on an actual change.
                if (memberEnabled != value)
                {
                    memberEnabled = value;
                    OnEnabledChanged();
                }
            }
        }

        /// <summary>
        /// When true, Render skips the background fill and leaves all painting to the overriding
        /// code.
        /// </summary>
        bool memberUserRendered = false;
        public bool UserRendered
        {
            set { memberUserRendered = value; }
            get { return this.memberUserRendered; }
        }

        /// <summary>
        /// Starts false; setting it stores the flag only and does not repaint.
        /// </summary>
        bool memberVisible = false;
        public bool Visible
        {
            set { memberVisible = value; }
            get { return memberVisible; }
        }

        internal XSurface memberSurface;
        public XSurface Surface
        {
            get { return memberSurface; }
        }

        #endregion
        #region constructor / destructor
        public XControl()
        {
            foreColorBrush = new SolidBrush(memberForeColor);
            foreColorPen = new Pen(memberForeColor);
        }
        #endregion
        #region methods
        /// <summary>
        /// The base version only fills the given area with BackColor, using a temporary brush
        /// disposed each call.
        /// </summary>
        public virtual void Render(Graphics graphics, Rectangle area)
        {
            if (!memberUserRendered)
            {
                using (SolidBrush paddingBrush = new SolidBrush(memberBackColor))
                {
                    graphics.FillRectangle(paddingBrush, area);
                }
            }
        }
        public void Refresh()
        {
            if (memberSurface != null)
            {
                // Only the current Rectangle is invalidated, so after a move the old area is not
                // repainted by this call.
                memberSurface.Invalidate(this.Rectangle);
                memberSurface.Update();
            }
        }
        public void AddToSurface(XSurface surface)
        {
            // Only adds to the surface's collection; memberSurface is not set here.
            surface.XControls.Add(this);
        }
        public T AddToSurface<T>(XSurface surface) where T : XControl
        {
            surface.XControls.Add(this);
            // Returns this instance cast to T for chaining; the cast throws InvalidCastException
            // if the instance is not a T.
            return (T)this;
        }
        #endregion
    }
    #endregion
}
