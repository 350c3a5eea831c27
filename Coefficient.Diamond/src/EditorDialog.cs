/*
 * Provides a dialog footer panel that lines up OK, Cancel, Apply and Help buttons against its
 * right edge and connects them to the form it sits on, plus attribute classes that only store
 * sizing, ordering, labelling and header settings for editor dialogs. The visibility, separator
 * and margin setters, resizing and handle creation all call RepositionButtons. RepositionButtons
 * places the visible buttons and then calls UpdateDefaultButtons, which points the form's
 * AcceptButton and CancelButton at them. Button clicks raise the footer's own events, and only
 * Cancel can also close the form, when CancelClosesWindow is set. The attribute classes hold
 * whatever their constructors or setters receive and contain no logic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Coefficient.Diamond;

namespace Coefficient.Diamond
{
    //-- Footer of the dialog --------------------------------------------

    [DefaultEvent("OkClicked")]
    internal partial class Footer : GradientPanel
    {
        /// <summary>
        /// Docking is set after InitializeComponent, so the footer spans the bottom of its parent
        /// whatever the designer code assigned.
        /// </summary>
        public Footer()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Bottom;
        }

        #region Events
        [Description("Fires when the OK button is hit.")]
        public event EventHandler OkClicked;
        /// <summary>
        /// Raises OkClicked only when a handler is attached. The OK button has no DialogResult of
        /// its own, so with no handler a click has no further effect from this class.
        /// </summary>
        protected void OnOkClicked()
        {
            if (this.OkClicked != null)
                this.OkClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// This is raised before the footer sets the form's DialogResult and closes it, which it
        /// does only when CancelClosesWindow is set, so a handler runs while the form is open.
        /// </summary>
        [Description("Fires when the cancel button is hit.")]
        public event EventHandler CancelClicked;
        /// <summary>
        /// Called from cancel_Click before any closing decision is made, with the same null check
        /// as the other raisers.
        /// </summary>
        protected void OnCancelClicked()
        {
            if (this.CancelClicked != null)
                this.CancelClicked(this, EventArgs.Empty);
        }

        [Description("Fires when the help button is hit.")]
        public event EventHandler HelpClicked;
        /// <summary>
        /// Help and Apply only raise their events. Neither touches the form or its DialogResult.
        /// </summary>
        protected void OnHelpClicked()
        {
            if (this.HelpClicked != null)
                this.HelpClicked(this, EventArgs.Empty);
        }

        [Description("Fires when the apply button is hit.")]
        public event EventHandler ApplyClicked;
        protected void OnApplyClicked()
        {
            if (this.ApplyClicked != null)
                this.ApplyClicked(this, EventArgs.Empty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each Show flag decides whether RepositionButtons makes its button visible and gives it a
        /// slot in the row. The OK and Cancel flags are also read by UpdateDefaultButtons, so
        /// hiding one of them also clears the matching form default on the next relayout.
        /// </summary>
        bool memberShowOkButton = true;
        [Category("Appearance")]
        [Description("Gets or sets whether or not to show the Ok button on the control")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowOkButton
        {
            get { return memberShowOkButton; }
            // Every visibility setter reruns the whole layout, because the positions of all
            // buttons to the left of the changed one depend on it.
            set { memberShowOkButton = value; RepositionButtons(); }
        }

        bool memberShowCancelButton = true;
        [Category("Appearance")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Gets or sets whether to show the cancel button on the UI.")]
        public bool ShowCancelButton
        {
            get { return memberShowCancelButton; }
            set { memberShowCancelButton = value; RepositionButtons(); }
        }

        bool memberShowApplyButton;
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gets or sets whether or not to show the apply button")]
        [Browsable(true)]
        public bool ShowApplyButton
        {
            get { return memberShowApplyButton; }
            set { memberShowApplyButton = value; RepositionButtons(); }
        }

        bool memberShowHelpButton;
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gets or sets whether or not to show the help button.")]
        [Browsable(true)]
        public bool ShowHelpButton
        {
            get { return memberShowHelpButton; }
            set { memberShowHelpButton = value; RepositionButtons(); }
        }

        bool memberShowSeparator = true;
        [Category("Appearance")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Gets or sets whether or not the separator is visible")]
        public bool ShowSeparator
        {
            get { return memberShowSeparator; }
            set
            {
                memberShowSeparator = value;
                // The separator is hidden directly. The relayout that follows stops reserving its
                // height, so the buttons move up into that space.
                separator.Visible = value;
                RepositionButtons();
            }
        }

        /// <summary>
        /// Used three ways by RepositionButtons: the gap from the right edge, the gap between
        /// adjacent buttons, and the inset above and below each button.
        /// </summary>
        int memberEdgeMargin = 5;
        [DefaultValue(5)]
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Gets or sets the global margin of the control")]
        public int EdgeMargin
        {
            get { return memberEdgeMargin; }
            set { memberEdgeMargin = value; RepositionButtons(); }
        }

        /// <summary>
        /// Read only inside cancel_Click at click time, so changing it needs no relayout.
        /// </summary>
        bool memberCancelClosesWindow = true;
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Gets or sets whether or not clicking the cancel button automatically cancels the dialog the control is on.")]
        public bool CancelClosesWindow
        {
            get { return memberCancelClosesWindow; }
            set { memberCancelClosesWindow = value; }
        }

        bool memberSetDefaults = true;
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Gets or sets whether or not ok and cancel are set as default for the form the control is on")]
        [Browsable(true)]
        public bool SetDefaults
        {
            get { return memberSetDefaults; }
            // Calls UpdateDefaultButtons only. Turning this off sets both the form's AcceptButton
            // and CancelButton to null, even if they were pointing at buttons outside this footer.
            set { memberSetDefaults = value; UpdateDefaultButtons(); }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("OK")]
        [Description("Gets or sets the ok button's text")]
        public string OKButtonText
        {
            // Reads and writes the OK button's Text directly without a relayout. Button widths are
            // never recalculated from text, so long text is not given more room.
            get { return ok.Text; }
            set { ok.Text = value; }
        }
        #endregion

        #region Events

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Button height and right alignment depend on the client size, so every resize
            // rebuilds the row.
            RepositionButtons();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Re-applies the form defaults whenever the footer is moved under a different parent.
            // FindForm can find no form at this point, and then nothing is changed.
            UpdateDefaultButtons();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Runs both steps once the control has a window. This covers properties that were set
            // before the footer was placed on a form or sized.
            UpdateDefaultButtons();
            RepositionButtons();
        }
        #endregion

        #region Support Methods
        /// <summary>
        /// Lays the visible buttons out right to left in the fixed order Help, Apply, Cancel, OK,
        /// so on screen they read OK, Cancel, Apply, Help. Example with the designer sizes: width
        /// 966, height 34, separator 2, margin 5 and OK width 76 give height 32, top 6 and button
        /// height 22. With all four shown, Help goes at 885, Apply at 804, Cancel at 723 and OK at
        /// 642, with each step subtracting 76 plus the 5 gap. Hidden buttons take no slot, so the
        /// remaining ones shift right.
        /// </summary>
        void RepositionButtons()
        {
            int width, height, top, margin, left, buttonWidth, buttonHeight;
            width = ClientSize.Width;
            // The separator's height is taken out of the space available to the buttons only while
            // the separator is shown.
            height = ClientSize.Height - (memberShowSeparator ? separator.Height : 0);
            // Buttons start one pixel less than a full margin below the separator, or below the
            // top edge when the separator is hidden.
            top = (memberShowSeparator ? separator.Height : 0) + memberEdgeMargin - 1;
            margin = memberEdgeMargin;

            //  -----------------------------------------
            //      position buttons
            //  -----------------------------------------
            left = width - margin;
            // Every button is sized with OK's width, even though the designer gives Help a
            // different width, so the row stays uniform.
            buttonWidth = ok.Width;
            buttonHeight = height - memberEdgeMargin * 2;

            help.Visible = memberShowHelpButton;
            if (memberShowHelpButton)
            {
                left -= buttonWidth;
                help.SetBounds(left, top, buttonWidth, buttonHeight);
                left -= margin;
            }

            apply.Visible = memberShowApplyButton;
            if (memberShowApplyButton)
            {
                left -= buttonWidth;
                apply.SetBounds(left, top, buttonWidth, buttonHeight);
                left -= margin;
            }

            cancel.Visible = memberShowCancelButton;
            if (memberShowCancelButton)
            {
                left -= buttonWidth;
                cancel.SetBounds(left, top, buttonWidth, buttonHeight);
                left -= margin;
            }

            ok.Visible = memberShowOkButton;
            if (memberShowOkButton)
            {
                left -= buttonWidth;
                ok.SetBounds(left, top, buttonWidth, buttonHeight);
                left -= margin;
            }

            //  -----------------------------------------
            //      end positioning
            //  -----------------------------------------
            UpdateDefaultButtons();
        }

        /// <summary>
        /// Points the host form's AcceptButton and CancelButton at OK and Cancel when SetDefaults
        /// is on and those buttons are shown, and sets them to null otherwise. It runs after parent
        /// changes, handle creation, every relayout and SetDefaults changes. Nothing happens when
        /// no form can be found.
        /// </summary>
        void UpdateDefaultButtons()
        {
            // In the designer the host form's AcceptButton and CancelButton are left untouched.
            if (!DesignMode)
            {
                Form frm = null;
                try { frm = FindForm(); }
                catch (Exception) { /*  No need to care, sometimes the OnParentChanged call is made
                                            BEFORE the parent is actually set to be this control    */ }
                if (frm != null)
                {
                    if (memberSetDefaults)
                    {
                        if (memberShowOkButton)
                        {
                            frm.AcceptButton = ok;
                            // Enter triggers the OK button through AcceptButton. Clearing the
                            // button's DialogResult means neither Enter nor a click closes the
                            // form by itself, so closing is left to OkClicked handlers.
                            ok.DialogResult = DialogResult.None;
                        }
                        else
                            frm.AcceptButton = null;

                        if (memberShowCancelButton)
                        {
                            frm.CancelButton = cancel;
                            // With no DialogResult on the button, Escape and Cancel clicks both go
                            // through cancel_Click, where CancelClosesWindow decides whether the
                            // form closes.
                            cancel.DialogResult = DialogResult.None;
                        }
                        else
                            frm.CancelButton = null;
                    }
                    else
                    {
                        // Both defaults are cleared even if the buttons are visible.
                        frm.AcceptButton = null;
                        frm.CancelButton = null;
                    }
                }
            }
        }
        #endregion

        #region UI events
        private void ok_Click(object sender, EventArgs e)
        {
            OnOkClicked();
        }

        /// <summary>
        /// Raises CancelClicked first and only then looks for the form. An exception from FindForm
        /// is ignored, and without a form nothing is closed.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            OnCancelClicked();
            // Optionally close the window
            Form frm = null;
            try { frm = FindForm(); }
            catch (Exception) { }
            if (frm != null && memberCancelClosesWindow)
            {
                // Setting the result closes a modal dialog, and whoever shows it reads Cancel.
                frm.DialogResult = DialogResult.Cancel;
                // Close also closes a modeless form, which setting DialogResult alone does not do.
                frm.Close();
            }
        }

        private void apply_Click(object sender, EventArgs e)
        {
            OnApplyClicked();
        }

        private void help_Click(object sender, EventArgs e)
        {
            OnHelpClicked();
        }
        #endregion
    }
}

namespace Coefficient.Diamond
{
    /// <summary>
    /// Attaches an integer ordering value to one field or property, at most once per member.
    /// Without an argument the value is 0, and this class does not interpret the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class SortOrderAttribute : Attribute
    {
        #region Members
        int memberSortOrder; 
        #endregion

        /// <summary>
        /// The optional parameter makes a bare [SortOrder] equivalent to [SortOrder(0)].
        /// </summary>
        public SortOrderAttribute(int sortOrder = 0)
        {
            this.SortOrder = sortOrder;
        }

        #region Public Properties
        public int SortOrder
        {
            get { return memberSortOrder; }
            set { memberSortOrder = value; }
        } 
        #endregion
    }

    /// <summary>
    /// Attaches a width in integer units to one field or property, defaulting to 0. This class only
    /// stores the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class EditorWidthAttribute : Attribute
    {
        #region Members
        int memberWidth; 
        #endregion

        public EditorWidthAttribute(int width = 0)
        {
            this.Width = width;
        }

        #region Public Properties
        public int Width
        {
            get { return memberWidth; }
            set { memberWidth = value; }
        } 
        #endregion
    }
    /// <summary>
    /// This is for Class/Struct DocTypes that you want a custom with for
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false)]
    public class EditorDialogWidthAttribute : Attribute
    {
        #region Members
        int memberWidth;
        #endregion

        /// <summary>
        /// Unlike the member-level width attribute, this one has no default and must be given a
        /// width.
        /// </summary>
        public EditorDialogWidthAttribute(int width)
        {
            this.memberWidth = width;
        }

        #region Public Properties
        public int Width
        {
            get { return this.memberWidth; }
            set { this.memberWidth = value; }
        }
        #endregion
    }

    /// <summary>
    /// Stores the text for one field or property. A null text is accepted and kept as null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class DisplayTextAttribute : Attribute
    {
        #region Members
        string memberText;
        #endregion

        public DisplayTextAttribute(string text)
        {
            this.Text = text;
        }

        #region Public Properties
        public string Text
        {
            get { return memberText; }
            set { memberText = value; }
        }
        #endregion
    }

    /// <summary>
    /// Stores header settings for an editor dialog type: title, description, a path to an embedded
    /// image, whether to show the header, and two gradient colors. Every value is kept exactly as
    /// passed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class EditorDialogHeaderAttribute : Attribute
    {
        #region Members
        string memberHeaderTitle;
        string memberHeaderDescription;
        string memberHeaderImageNamespacePath;
        bool memberShowHeader = true;
        KnownColor memberHeaderStartColor;
        KnownColor memberHeaderEndColor;
        #endregion

        /// <summary>
        /// When the attribute is written with no arguments, C# picks this parameterless overload
        /// over the all-optional one. The result is the same: null strings, ShowHeader true, and
        /// both colors at the enum's default of 0.
        /// </summary>
        public EditorDialogHeaderAttribute()
        { }
        /// <summary>
        /// The colors are not set here, so they stay at the enum default of 0. Only the overload
        /// below or the property setters assign them.
        /// </summary>
        public EditorDialogHeaderAttribute(bool showHeader = true, string headerTitle = null, string headerDescription = null, string headerImageNamespacePath = null)
        {
            this.memberHeaderDescription = headerDescription;
            this.memberHeaderImageNamespacePath = headerImageNamespacePath;
            this.memberHeaderTitle = headerTitle;
            this.memberShowHeader = showHeader;
        }

        /// <summary>
        /// The two colors are required and come first. The same optional header values as the
        /// previous overload follow them.
        /// </summary>
        public EditorDialogHeaderAttribute(KnownColor headerStartColor, KnownColor headerEndColor, bool showHeader = true, string headerTitle = null, string headerDescription = null, string headerImageNamespacePath = null)
        {
            this.memberHeaderDescription = headerDescription;
            this.memberHeaderImageNamespacePath = headerImageNamespacePath;
            this.memberHeaderTitle = headerTitle;
            this.memberShowHeader = showHeader;
            this.HeaderEndColor = headerEndColor;
            this.HeaderStartColor = headerStartColor;
        }

        #region Public Properties
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The title of the header (if not set the Title will be used)")]
        [DefaultValue(null)]
        public string HeaderTitle
        {
            get { return memberHeaderTitle; }
            set { memberHeaderTitle = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("A description to use in the header")]
        [DefaultValue(null)]
        public string HeaderDescription
        {
            get { return memberHeaderDescription; }
            set { memberHeaderDescription = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("The image for the header bar. This should be 48x48 pixels. Namespace to an embedded resource.")]
        [DefaultValue(null)]
        public string HeaderImageNamespacePath
        {
            get { return memberHeaderImageNamespacePath; }
            set { memberHeaderImageNamespacePath = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Whether or not to show the header.")]
        [DefaultValue(true)]
        public bool ShowHeader
        {
            get { return memberShowHeader; }
            set { memberShowHeader = value; }
        }

        /// <summary>
        /// Together with HeaderEndColor, this defaults to KnownColor's zero value unless the color
        /// constructor or a setter assigns it.
        /// </summary>
        public KnownColor HeaderStartColor
        {
            get { return this.memberHeaderStartColor; }
            set { this.memberHeaderStartColor = value; }
        }

        public KnownColor HeaderEndColor
        {
            get { return this.memberHeaderEndColor; }
            set { this.memberHeaderEndColor = value; }
        }
        #endregion
    }

    /// <summary>
    /// Stores an override client size for the central editor control, its display options, and its
    /// edge padding and control spacing, for one class or struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class EditorDialogObjectEditorAttribute : Attribute
    {
        #region Members
        int memberOverrideControlWidth;
        int memberOverrideControlHeight;
        ObjectEditorDisplayOptions memberObjectEditorDisplayOptions;
        /// <summary>
        /// These field defaults of 8 for padding and 6 for spacing apply under every constructor
        /// unless the full overload is given other values.
        /// </summary>
        int memberObjectEditorEdgePadding = 8;
        int memberObjectEditorControlSpacing = 6;
        #endregion

        /// <summary>
        /// A bare attribute uses this overload, leaving both override sizes at 0 and the display
        /// options at the enum's zero value.
        /// </summary>
        public EditorDialogObjectEditorAttribute()
        { }

        /// <summary>
        /// Passing only sizes keeps the display options at the enum default and the padding and
        /// spacing at their field defaults.
        /// </summary>
        public EditorDialogObjectEditorAttribute(int overrideControlWidth = 0, int overrideControlHeight = 0)
        {
            this.OverrideControlHeight = overrideControlHeight;
            this.OverrideControlWidth = overrideControlWidth;
        }

        public EditorDialogObjectEditorAttribute(
            int overrideControlWidth, 
            int overrideControlHeight, 
            ObjectEditorDisplayOptions objectEditorDisplayOptions, 
            int objectEditorEdgePadding = 8,
            int objectEditorControlSpacing = 6)
        {
            this.OverrideControlHeight = overrideControlHeight;
            this.OverrideControlWidth = overrideControlWidth;
            this.ObjectEditorDisplayOptions = objectEditorDisplayOptions;
            this.ObjectEditorEdgePadding = objectEditorEdgePadding;
            // Spacing is written to the field directly, which has the same effect as going through
            // its setter.
            this.memberObjectEditorControlSpacing = objectEditorControlSpacing;
        }

        #region Public Properties
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("The client size width of the central ObjectEditorControl control if overridden to provide a specifically sized window.")]
        [Browsable(true)]
        public int OverrideControlWidth
        {
            get { return this.memberOverrideControlWidth; }
            set { this.memberOverrideControlWidth = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("The client size height of the central ObjectEditorControl control if overridden to provide a specifically sized window.")]
        public int OverrideControlHeight
        {
            get { return this.memberOverrideControlHeight; }
            set { this.memberOverrideControlHeight = value; }
        }

        [DefaultValue(ObjectEditorDisplayOptions.Properties)]
        [Browsable(true)]
        [Description("The display options to use when rendering the object.")]
        [Category("Appearance")]
        public ObjectEditorDisplayOptions ObjectEditorDisplayOptions
        {
            get { return this.memberObjectEditorDisplayOptions; }
            set { this.memberObjectEditorDisplayOptions = value; }
        }

        [Browsable(true)]
        [Description("The padding to apply around the edge of the object editor.")]
        [Category("Appearance")]
        [DefaultValue(6)]
        public int ObjectEditorEdgePadding
        {
            get { return this.memberObjectEditorEdgePadding; }
            set { this.memberObjectEditorEdgePadding = value; }
        }

        [Browsable(true)]
        [DefaultValue(6)]
        [Category("Appearance")]
        [Description("Spacing between controls on the object editor.")]
        public int ObjectEditorControlSpacing
        {
            get { return this.memberObjectEditorControlSpacing; }
            set { this.memberObjectEditorControlSpacing = value; }
        }
        #endregion
    }
}
