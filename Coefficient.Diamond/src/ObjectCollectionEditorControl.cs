namespace Coefficient.Diamond
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Forms;
	using System.ComponentModel;
  using Coefficient.Diamond.Properties;

	/// <summary>
	/// Represents a user control that has a listview for showing items in a strongly typed
	/// collection.
	/// </summary>
	public class ObjectCollectionEditorControl : UserControl
	{
		#region eventhandlers and events

		/// <summary>
		/// Raised on custom button 1 click event.
		/// </summary>
		public event CustomButtonClickEventHandler CustomButton1Click;

    /// <summary>
    /// Raises the CustomButton1Click event.
    /// </summary>
    /// <param name="listItems">The list items.</param>
		protected void OnCustomButton1Click(List<ListViewItem> listItems)
		{
			// Copy the field into a local first, so a concurrent unsubscribe between the null
			// check and the call cannot make the call hit null.
			CustomButtonClickEventHandler customButton1ClickHandler = this.CustomButton1Click;
			if (customButton1ClickHandler != null)
			{
				// Handlers receive the list passed in; InvokeCustomButton builds a fresh copy of
				// the selection for each call.
				customButton1ClickHandler(this, new CustomButtonClickEventArgs(listItems));
			}
		}

		/// <summary>
		/// Raised on custom button 2 click event.
		/// </summary>
		public event CustomButtonClickEventHandler CustomButton2Click;

    /// <summary>
    /// Raises the CustomButton2Click event.
    /// </summary>
    /// <param name="listItems">The list items.</param>
		protected void OnCustomButton2Click(List<ListViewItem> listItems)
		{
			// The local copy guards against a concurrent unsubscribe, as in OnCustomButton1Click.
			CustomButtonClickEventHandler customButton2ClickHandler = this.CustomButton2Click;
			if (customButton2ClickHandler != null)
			{
        customButton2ClickHandler(this, new CustomButtonClickEventArgs(listItems));
			}
		}

		/// <summary>
		/// Raised on custom button 3 click event.
		/// </summary>
		public event CustomButtonClickEventHandler CustomButton3Click;

    /// <summary>
    /// Raises the CustomButton3Click event.
    /// </summary>
    /// <param name="listItems">List of items.</param>
		protected void OnCustomButton3Click(List<ListViewItem> listItems)
		{
			// The local copy guards against a concurrent unsubscribe.
			CustomButtonClickEventHandler customButton3ClickHandler = this.CustomButton3Click;
			if (customButton3ClickHandler != null)
			{
        customButton3ClickHandler(this, new CustomButtonClickEventArgs(listItems));
			}
		}

		/// <summary>
		/// Raised on custom button 4 click event.
		/// </summary>
		public event CustomButtonClickEventHandler CustomButton4Click;

    /// <summary>
    /// Raises the CustomButton4Click event.
    /// </summary>
    /// <param name="listItems">The list items.</param>
		protected void OnCustomButton4Click(List<ListViewItem> listItems)
		{
			// The local copy guards against a concurrent unsubscribe.
			CustomButtonClickEventHandler customButton4ClickHandler = this.CustomButton4Click;
			if (customButton4ClickHandler != null)
			{
        customButton4ClickHandler(this, new CustomButtonClickEventArgs(listItems));
			}
		}

		/// <summary>
		/// Raised on object selection changed event.
		/// </summary>
		public event SelectionChangedEventHandler SelectionChanged;

    /// <summary>
    /// Raises the SelectionChanged event.
    /// </summary>
    /// <param name="items">The items.</param>
		protected void OnSelectionChanged(List<ListViewItem> items)
		{
			// The local copy guards against a concurrent unsubscribe; handlers get a list built
			// from the selection at the time of the call.
			SelectionChangedEventHandler selectionChangedHandler = this.SelectionChanged;
			if (selectionChangedHandler != null)
			{
				selectionChangedHandler(this, new ObjectCollectionEditorControlSelectionChangedEventArgs(items));
			}
		}

		/// <summary>
		/// Raised on object updated event (add, delete, edit) and each object when loaded in.
		/// </summary>
		public event ObjectUpdatedEventHandler ObjectUpdated;

    /// <summary>
    /// Raises the ObjectUpdated event.
    /// </summary>
    /// <param name="editedObject">The edited object.</param>
    /// <param name="listItem">The list item.</param>
    /// <param name="type">The type.</param>
		protected void OnObjectUpdated(object editedObject, ListViewItem listItem , ObjectUpdatedType type)
		{
			// The local copy guards against a concurrent unsubscribe.
			ObjectUpdatedEventHandler objectUpdatedHandler = this.ObjectUpdated;
			if (objectUpdatedHandler != null)
			{
				objectUpdatedHandler(this, new ObjectCollectionEditorControlObjectUpdatedEventArgs(editedObject, listItem, type));
			}
		}

		#endregion

		#region members and fields

    /// <summary>
    /// Holds the enum's default value until AddMode is set; AddItem only reacts to EditBeforeAdding
    /// and AddAndEdit.
    /// </summary>
    private ObjectCollectionEditorControlAddMode memberAddMode;
    /// <summary>
    /// Must be a generic IList when non-null; the SelectedCollection setter enforces this.
    /// </summary>
    private object memberSelectedCollection = null;
    private bool memberAskBeforeDeleting = true;
    private ImageList memberCustomImageList = null;
    
    private bool memberCustomButton1Visible = false;
    private bool memberCustomButton2Visible = false;
    private bool memberCustomButton3Visible = false;
    private bool memberCustomButton4Visible = false;

    private bool memberShowEditButton = true;
    private bool memberShowDeleteButton = true;
    private bool memberShowAddButton = true;
    private bool memberAllowEditing = true;

    private bool memberCustomButton1Enabled = true;
    private bool memberCustomButton2Enabled = true;
    private bool memberCustomButton3Enabled = true;
    private bool memberCustomButton4Enabled = true;

    private ColumnSortingOptions memberColumnSorting = ColumnSortingOptions.NoSorting;
    /// <summary>
    /// The ...FromAttribute fields are filled from CollectionOptionsAttribute in SetupColumns.
    /// Null, or -1 for the index, means the attribute did not set the value and the matching
    /// property is used.
    /// </summary>
    private ColumnSortingOptions? memberColumnSortingFromAttribute = null; 

    private Image memberCustomButton1Image = null;
    private Image memberCustomButton2Image = null;
    private Image memberCustomButton3Image = null;
    private Image memberCustomButton4Image = null;

    private string memberCustomButton1Text = "";
    private string memberCustomButton2Text = "";
    private string memberCustomButton3Text = "";
    private string memberCustomButton4Text = "";
    
    private Image memberButtonAddImage = null;
    private Image memberButtonDeleteImage = null;
    private Image memberButtonEditImage = null;
    private Image memberButtonUpImage = null;
    private Image memberButtonDownImage = null;

    /// <summary>
    /// -1 means no default sort column; a value above -1 is passed to the list view's
    /// AutoSortDefaultColumnIndex.
    /// </summary>
    private int memberDefaultSortedColumnIndex = -1;   
    private int memberDefaultSortedColumnIndexFromAttribute = -1;   
    private SortOrder memberDefaultSortedColumnOrder = SortOrder.Ascending;
    private SortOrder? memberDefaultSortedColumnOrderFromAttribute = null;
    
    private bool memberAllowColumnReorder = true;
    private bool? memberAllowColumnReorderFromAttribute = null;

    private string memberButtonAddText = "Add";
    private string memberButtonDeleteText = "Delete";
    private string memberButtonEditText = "Edit";
    private string memberButtonMoveUpText = "";
    private string memberButtonMoveDownText = "";

    /// <summary>
    /// Folder and file name together locate the saved column layout; both must be non-blank, after
    /// attribute overrides, before anything is loaded or saved.
    /// </summary>
    private string memberProductFolder = null;
    private string memberProductFolderFromAttribute = null;
		private string memberProductXmlFile = null;
    private string memberProductXmlFileFromAttribute = null;
    private Image memberListItemImage = null;

    /// <summary>
    /// One entry per column in display order; the same index selects the ColumnHeader, the
    /// ColumnDetails entry and the ListViewItem sub-item.
    /// </summary>
    private List<CollectionColumnItem> columnItems = new List<CollectionColumnItem>();
		/// <summary>
		/// Set at the end of OnLoad; until then SetColumnSort and SaveSettings return early.
		/// </summary>
		private bool hasLoaded = false;
		/// <summary>
		/// True only while SetupColumns runs, so column events raised while the saved layout is
		/// restored are not written back as user changes.
		/// </summary>
		private bool building = false;

		#endregion

    #region constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectCollectionEditorControl" /> class.
    /// </summary>
		public ObjectCollectionEditorControl()
		{
			this.InitializeComponent();

			// The evaluation label is created by InitializeComponent and hidden here at
			// construction.
			this.evaluation.Hide();
			// Brings the toolbar in line with the field defaults, since InitializeComponent sets
			// its own visible and enabled states.
			this.UpdateButtonVisibility();
		}

		#endregion

		#region properties

    /// <summary>
    /// Gets or sets whether or not to ask before deleting items.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [ask before deleting]; otherwise, <c>false</c>.
    /// </value>
		[Category("Appearance")]
		[DefaultValue(true)]
		[Browsable(true)]
    [Description("Whether or not to ask before deleting items.")]
		public bool AskBeforeDeleting
		{
			get { return this.memberAskBeforeDeleting; }
      // DeleteItems reads this when a delete starts, so no UI refresh is needed.
      set { this.memberAskBeforeDeleting = value; }
		}

    /// <summary>
    /// Gets or sets whether or not to show the edit toolbar button.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show edit button]; otherwise, <c>false</c>.
    /// </value>
		[Category("Appearance")]
    [DefaultValue(true)]
    [Browsable(true)]
    [Description("Gets or sets whether or not to show the edit toolbar button.")]
    public bool ShowEditButton
    {
      get { return this.memberShowEditButton; }
      set 
      {
        this.memberShowEditButton = value;
        // Applies to the toolbar at once; the context menu picks the change up the next time it
        // opens.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not to show the delete button and allow delete in general.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show delete button]; otherwise, <c>false</c>.
    /// </value>
    [Category("Appearance")]
    [DefaultValue(true)]
    [Browsable(true)]
    [Description("Whether or not to show the delete button and allow delete in general.")]
    public bool ShowDeleteButton
    {
      get { return this.memberShowDeleteButton; }
      set
      {
        this.memberShowDeleteButton = value;
        // Besides hiding the button, false makes DeleteItems return at once.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not to show the add button and allow add in general.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show add button]; otherwise, <c>false</c>.
    /// </value>
    [Category("Appearance")]
    [DefaultValue(true)]
    [Browsable(true)]
    [Description("Whether or not to show the add button and allow add in general.")]
    public bool ShowAddButton
    {
      get { return this.memberShowAddButton; }
      set
      {
        this.memberShowAddButton = value;
        // False also makes AddItem a no-op.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the user can edit values in the list.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if allow editing; otherwise, <c>false</c>.
    /// </value>
    [Category("Appearance")]
    [DefaultValue(true)]
    [Browsable(true)]
    [Description("Whether or not the user can edit values in the list.")]
    public bool AllowEditing
    {
      get { return this.memberAllowEditing; }
      set
      {
        this.memberAllowEditing = value;
        // False disables the edit button and makes EditItem return early, so double-click editing
        // stops too.
        this.UpdateButtonVisibility();
      }
    }
    
    /// <summary>
    /// Gets or sets how new items are added when the add button is clicked.
    /// </summary>
    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(ObjectCollectionEditorControlAddMode.EditBeforeAdding)]
    [Description("How items are added when the add button is clicked.")]
    public ObjectCollectionEditorControlAddMode AddMode
    {
      get { return this.memberAddMode; }
      set { this.memberAddMode = value; }
    }
    
    /// <summary>
    /// Gets or sets how to sort the columns.
    /// </summary>
    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(ColumnSortingOptions.NoSorting)]
    [Description("How to sort the columns.")]
    public ColumnSortingOptions ColumnSorting
    {
      get { return this.memberColumnSorting; }
      set 
      {
        this.memberColumnSorting = value;
        // Has no effect on the list view until the control has loaded, because SetColumnSort
        // returns early before then.
        this.SetColumnSort();
      }
    }

    /// <summary>
    /// Gets or sets the collection which is being edited.It must be generically typed.
    /// </summary>
    /// <value>
    /// The selected item.
    /// </value>
    [Category("Appearance")]
    [DefaultValue(null)]
    [Browsable(false)]
    [Description("Gets or sets the collection which is being edited")]
		public object SelectedCollection
		{
			get { return this.memberSelectedCollection; }
			set
			{
				// Null is allowed and clears the list; anything else must be a generic type that
				// implements IList. Example: List<string> passes, ArrayList fails because it is
				// not generic.
				if (value != null)
				{
					var type = value.GetType();
					if (type.IsGenericType == false || value is IList == false)
					{
						throw new InvalidOperationException("The SelectedCollection must be of type IList and generically typed.");
					}
				}

				// Stored before the clears below because SetupColumns reads the collection through
				// this field.
				this.memberSelectedCollection = value;
        this.objectList.Columns.Clear();
				this.objectList.Items.Clear();
				// ColumnDetails is cleared together with Columns so the two stay index-aligned
				// when SetupColumns rebuilds them.
				this.objectList.ColumnDetails.Clear();

				if (value != null)
				{
					// Columns must exist before rows are inserted, since InsertIntoItemList sizes
					// each row's sub-items from columnItems.
					this.SetupColumns();

          // BeginUpdate and EndUpdate suppress repainting while every object is inserted.
          this.objectList.BeginUpdate();
					var list = (IList)this.memberSelectedCollection;
					foreach (var obj in list)
					{
						// false keeps loading from changing the selection.
						ListViewItem item = this.InsertIntoItemList(obj, false);

						// tell editor that the object has been loaded
            this.OnObjectUpdated(obj, item, ObjectUpdatedType.Loaded);
					}
          this.objectList.EndUpdate();
				}

				// With no collection both the toolbar and the list are disabled, matching the
				// state InitializeComponent leaves them in.
				this.toolbar.Enabled = this.objectList.Enabled = (value != null);
			}
		}

    /// <summary>
    /// Gets or sets the index of the default sorted column (if -1 then will fall back to CollectionOptionsAttribute value).
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(-1)]
    [Description("Gets or sets the index of the default sorted column (if -1 then will fall back to CollectionOptionsAttribute value)")]
    public int DefaultSortedColumnIndex
    {
      get { return this.memberDefaultSortedColumnIndex; }
      set 
      {
        // -1 defers to the CollectionOptionsAttribute value; an attribute value above -1 overrides
        // this property.
        this.memberDefaultSortedColumnIndex = value;
        this.SetColumnSort();
      }
    }

    /// <summary>
    /// Gets or sets the default sorted column order.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(SortOrder.Ascending)]
    [Description("The default sorted column order.")]
    public SortOrder DefaultSortedColumnOrder
    {
      get { return this.memberDefaultSortedColumnOrder; }
      set 
      {
        // The attribute's DefaultSortedColumnOrder overrides this whenever the attribute set it.
        this.memberDefaultSortedColumnOrder = value;
        this.SetColumnSort();
      }
    }

    /// <summary>
    /// Gets or sets whether or not to allow column reorder. This can also be set via the CollectionOptionsAttribute.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Whether or not to allow column reorder")]
    public bool AllowColumnReorder
    {
      get { return this.memberAllowColumnReorder; }
      set
      {
        // The attribute's AllowColumnReorder overrides this whenever the attribute set it.
        this.memberAllowColumnReorder = value;
        this.SetColumnSort();
      }
    }

    /// <summary>
    /// Gets or sets a custom image list to use instead of the default single image.
    /// You can hook ObjectUpdated to set the specific image.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("Gets or sets a custom image list to use instead of the default single image. You can hook ObjectUpdated to set the specific image.")]
    public ImageList CustomImageList
    {
      get { return this.memberCustomImageList; }
      set 
      {
        this.memberCustomImageList = value;
        // Reassigning the collection rebuilds columns, images and rows so the new image list takes
        // effect; subscribers receive a Loaded event again for every object.
        this.SelectedCollection = this.SelectedCollection;
      }
    }
    #endregion

    #region custom buttons

    /// <summary>
    /// Gets or sets whether or not the custom button is enabled.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Whether or not the custom button is enabled.")]
    public bool CustomButton1Enabled
    {
      get { return this.memberCustomButton1Enabled; }
      set 
      { 
        this.memberCustomButton1Enabled = value;
        // Applies to the toolbar now; the matching context menu item reads the field when the menu
        // opens.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is enabled.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Whether or not the custom button is enabled.")]
    public bool CustomButton2Enabled
    {
      get { return this.memberCustomButton2Enabled; }
      set
      {
        this.memberCustomButton2Enabled = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is enabled.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Whether or not the custom button is enabled.")]
    public bool CustomButton3Enabled
    {
      get { return this.memberCustomButton3Enabled; }
      set
      {
        this.memberCustomButton3Enabled = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is enabled.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(true)]
    [Description("Whether or not the custom button is enabled.")]
    public bool CustomButton4Enabled
    {
      get { return this.memberCustomButton4Enabled; }
      set
      {
        this.memberCustomButton4Enabled = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is visible to the user.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(false)]
    [Description("Whether or not the custom button is visible to the user")]
    public bool CustomButton1Visible
    {
      get { return this.memberCustomButton1Visible; }
      set 
      { 
        this.memberCustomButton1Visible = value;
        // Also decides whether the separator before the custom buttons is shown.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is visible to the user.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(false)]
    [Description("Whether or not the custom button is visible to the user")]
    public bool CustomButton2Visible
    {
      get { return this.memberCustomButton2Visible; }
      set 
      { 
        this.memberCustomButton2Visible = value;
        this.UpdateButtonVisibility(); 
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is visible to the user.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(false)]
    [Description("Whether or not the custom button is visible to the user")]
    public bool CustomButton3Visible
    {
      get { return this.memberCustomButton3Visible; }
      set 
      { 
        this.memberCustomButton3Visible = value;
        this.UpdateButtonVisibility(); 
      }
    }

    /// <summary>
    /// Gets or sets whether or not the custom button is visible to the user.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(false)]
    [Description("Whether or not the custom button is visible to the user")]
    public bool CustomButton4Visible
    {
      get { return this.memberCustomButton4Visible; }
      set 
      {
        this.memberCustomButton4Visible = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets the image to appear in the custom button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to appear in the custom button")]
    public Image CustomButton1Image
    {
      get { return this.memberCustomButton1Image; }
      set 
      {
        this.memberCustomButton1Image = value;
        // The toolbar button and its context menu item always share the same image.
        this.customButton1ToolStripMenuItem.Image= this.customButton1.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets the image to appear in the custom button2.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to appear in the custom button")]
    public Image CustomButton2Image
    {
      get { return this.memberCustomButton2Image; }
      set 
      { 
        this.memberCustomButton2Image = value;
        this.customButton2ToolStripMenuItem.Image= this.customButton2.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets the image to appear in the custom button3.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to appear in the custom button")]
    public Image CustomButton3Image
    {
      get { return this.memberCustomButton3Image; }
      set 
      {
        this.memberCustomButton3Image = value;
        this.customButton3ToolStripMenuItem.Image= this.customButton3.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets the image to appear in the custom button4.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to appear in the custom button")]
    public Image CustomButton4Image
    {
      get { return this.memberCustomButton4Image; }
      set
      {
        this.memberCustomButton4Image = value;
        this.customButton4ToolStripMenuItem.Image = this.customButton4.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the custom button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the custom button")]
    public string CustomButton1Text
    {
      get { return this.memberCustomButton1Text; }
      set 
      { 
        this.memberCustomButton1Text = value;
        // The text reaches the button through UpdateButtonVisibility, which copies the field onto
        // it.
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the custom button2.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the custom button")]
    public string CustomButton2Text
    {
      get { return this.memberCustomButton2Text; }
      set 
      { 
        this.memberCustomButton2Text = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the custom button3.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the custom button")]
    public string CustomButton3Text
    {
      get { return this.memberCustomButton3Text; }
      set 
      { 
        this.memberCustomButton3Text = value;
        this.UpdateButtonVisibility();
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the custom button4.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the custom button")]
    public string CustomButton4Text
    {
      get { return this.memberCustomButton4Text; }
      set 
      { 
        this.memberCustomButton4Text = value;
        this.UpdateButtonVisibility();
      }
    }
    #endregion

    #region buttons text and image

    /// <summary>
    /// Gets or sets the image to use on the Add button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to use on the Add button")]
    public Image ButtonAddImage
    {
      get { return this.memberButtonAddImage; }
      set 
      {
        this.memberButtonAddImage = value;

				// Null restores the built-in resource image instead of leaving the button blank,
				// while the getter still returns null.
				if (value == null)
				{
					this.addToolStripMenuItem.Image = this.addButton.Image = Resources.Add;
				}
				else
				{
          this.addToolStripMenuItem.Image = this.addButton.Image = value;
				}
      }
    }

    /// <summary>
    /// Gets or sets the image to use on the Delete button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to use on the Delete button")]
    public Image ButtonDeleteImage
    {
      get { return this.memberButtonDeleteImage; }
      set 
      {
        this.memberButtonDeleteImage = value;

        if (value == null)
				{
					this.deleteToolStripMenuItem.Image = this.deleteButton.Image = Resources.Delete;
				}
				else
				{
          this.deleteToolStripMenuItem.Image = this.deleteButton.Image = value;
				}
      }
    }

    /// <summary>
    /// Gets or sets the image to use on the Edit button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to use on the Edit button")]
    public Image ButtonEditImage
    {
      get { return this.memberButtonEditImage; }
      set 
      {
        this.memberButtonEditImage = value;

        if (value == null)
				{
					this.editToolStripMenuItem.Image = this.editButton.Image = Resources.Edit;
				}
				else
				{
          this.editToolStripMenuItem.Image = this.editButton.Image = value;
				}
      }
    }

    /// <summary>
    /// Gets or sets the image used for the up button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image used for the up button")]
    public Image ButtonUpImage
    {
      get { return this.memberButtonUpImage; }
      set 
      {
        this.memberButtonUpImage = value;

        if (value == null)
				{
          this.moveUpToolStripMenuItem.Image = this.moveUp.Image = Resources.MoveUp;
				}
				else
				{
					this.moveUpToolStripMenuItem.Image = this.moveUp.Image = value;
				}
      }
    }

    /// <summary>
    /// Gets or sets the image used for the Down button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image used for the Down button")]
    public Image ButtonDownImage
    {
      get { return this.memberButtonDownImage; }
      set 
      {
        this.memberButtonDownImage = value;

        if (value == null)
				{
          this.moveDownToolStripMenuItem.Image = this.moveDown.Image = Resources.MoveDown;
				}
        else
        {
          this.moveDownToolStripMenuItem.Image = this.moveDown.Image = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the Add button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("Add")]
    [Description("The text to appear in the Add button")]
    public string ButtonAddText
    {
      get { return this.memberButtonAddText; }
      set
      {
        this.memberButtonAddText = value;
        // Toolbar button and context menu item always show the same text.
        this.addToolStripMenuItem.Text = this.addButton.Text = value;
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the Delete button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("Delete")]
    [Description("The text to appear in the Delete button")]
    public string ButtonDeleteText
    {
      get { return this.memberButtonDeleteText; }
      set
      {
        this.memberButtonDeleteText = value;
        this.deleteToolStripMenuItem.Text = this.deleteButton.Text = value;
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the Edit button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("Edit")]
    [Description("The text to appear in the Edit button")]
    public string ButtonEditText
    {
      get { return this.memberButtonEditText; }
      set
      {
        this.memberButtonEditText = value;
        this.editToolStripMenuItem.Text = this.editButton.Text = value;
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the MoveUp button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the MoveUp button")]
    public string ButtonMoveUpText
    {
      get { return this.memberButtonMoveUpText; }
      set
      {
        this.memberButtonMoveUpText = value;
        this.moveUpToolStripMenuItem.Text = this.moveUp.Text = value;
      }
    }

    /// <summary>
    /// Gets or sets the text to appear in the MoveDown button.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The text to appear in the MoveDown button")]
    public string ButtonMoveDownText
    {
      get { return this.memberButtonMoveDownText; }
      set
      {
        this.memberButtonMoveDownText = value;
        this.moveDownToolStripMenuItem.Text = this.moveDown.Text = value;
      }
    }
    #endregion

    #region columnity options

    /// <summary>
    /// Gets or sets the product folder to perform save operations to.
    /// Not required if CollectionOptionsAttribute is being used.
    /// </summary>
    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("Gets or sets the product folder to perform save operations to")]
    public string ProductFolder
    {
      get { return this.memberProductFolder; }
      // A non-blank ProductFolder from CollectionOptionsAttribute takes precedence over this
      // value.
      set { this.memberProductFolder = value; }
    }

    /// <summary>
    /// Gets or sets the name of the save file in the ProductFolder to save the columns to.
    /// Not required if CollectionOptionsAttribute is being used.
    /// </summary>
    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The name of the save file in the ProductFolder to save the columns to")]
    public string ProductXmlFile
    {
      get { return this.memberProductXmlFile; }
      // A non-blank XmlFile from CollectionOptionsAttribute takes precedence over this value.
      set { this.memberProductXmlFile = value; }
    }

    /// <summary>
    /// Gets or sets the image to use for the list items.
    /// </summary>
    [Category("Appearance")]
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("The image to use for the list items.")]
    public Image ListItemImage
    {
      get { return this.memberListItemImage; }
      set 
      {
        this.memberListItemImage = value;
        // Rebuilds the whole list, as CustomImageList does; this image is not used while
        // CustomImageList is set.
        this.SelectedCollection = this.SelectedCollection; 
      }
    }

    #endregion

    #region functions and methods

    /// <summary>
    /// Called when [load].
    /// </summary>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// Set initial state 
			this.OnSelectionChanged(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());

			// LicenceCheck runs only at run time, never inside the designer.
			if (this.DesignMode == false)
			{
				LicenceCheck.Check();
			}

			// From here on SetColumnSort applies sorting and SaveSettings may persist the column
			// layout.
			this.hasLoaded = true;

      // Set the column sort after the load finishes
      this.SetColumnSort();

			// Raises Load for the host once the control is ready.
			base.OnLoad(e);
		}

    /// <summary>
    /// Setups the columns.
    /// </summary>
		private void SetupColumns()
		{
			// Kept true for the whole rebuild, so that column events raised by LoadSettings and
			// SetColumnSort do not reach SaveSettings.
			this.building = true;

			var collectionType = this.memberSelectedCollection.GetType();
			var list = (IList)this.memberSelectedCollection;

			// The element type is the first generic argument, which the setter guarantees exists.
			// For List<T> this is T.
			var argumentType = collectionType.GetGenericArguments()[0];

			// Clear out column Item cache
			this.columnItems.Clear();
		
			// Get properties
			var properties = argumentType.GetProperties(
				BindingFlags.Public |
				BindingFlags.Instance
				|  BindingFlags.FlattenHierarchy);

			foreach (var p in properties)
			{
				// Write-only properties cannot supply a cell value, so they never become columns.
				if (p.CanRead == false)
				{
					continue;
				}
			
				var helper = new AttributesHelperCollection(p);

				var attribute = helper.GetFirstAttribute<CollectionColumnAttribute>();
				// Only members marked with CollectionColumnAttribute become columns.
				if (attribute == null)
				{
					continue;
				}

				var column = new CollectionColumnItem()
				{
					IsProperty = true,
					Property = p,
					DisplayName = p.Name,
					SortOrder = attribute.SortOrder,
					Width = attribute.Width,
					SortDataType = attribute.SortDataType,
				};

				column.Formatter = helper.GetFirstAttribute<ColumnFormatterAttribute>();

				// Without an explicit Name the member name is the header text.
				if (attribute.Name != null)
				{
					column.DisplayName = attribute.Name;
				}

				// Add to cache
				this.columnItems.Add(column);
			}

			// Get fields
			var fields = argumentType.GetFields(
				BindingFlags.Public |
				BindingFlags.Instance
				| BindingFlags.FlattenHierarchy);

			foreach (var f in fields)
			{
				// Constants and readonly fields are skipped even when they carry the attribute.
				if (f.IsLiteral || f.IsInitOnly)
				{
					continue;
				}

				var helper = new AttributesHelperCollection(f);

				var attribute = helper.GetFirstAttribute<CollectionColumnAttribute>();
				if (attribute == null)
				{
					continue;
				}

				var column = new CollectionColumnItem()
				{
					IsProperty = false,
					Field = f,
					SortOrder = attribute.SortOrder,
					Width = attribute.Width,
					SortDataType = attribute.SortDataType,
					DisplayName = f.Name
				};

				column.Formatter = helper.GetFirstAttribute<ColumnFormatterAttribute>();

				if (attribute.Name != null)
				{
					column.DisplayName = attribute.Name;
				}
				// Add to cache
				this.columnItems.Add(column);
			}

			// Sort by the sort order
			this.columnItems.Sort(delegate(CollectionColumnItem a, CollectionColumnItem b)
			{
				// Lower SortOrder values come first. List.Sort is not stable, so members with
				// equal SortOrder have no guaranteed relative order.
				return a.SortOrder.CompareTo(b.SortOrder);
			});

			// If no columns exist add one column which returns the ToString result
			if (this.columnItems.Count == 0)
			{
				// Fallback for types with no attributed members: a single 200-pixel column headed
				// with the type name, showing each object's ToString.
				var column = new CollectionColumnItem()
				{
					IsToString = true,
					Width = 200,
					DisplayName = argumentType.Name,
				};

				this.columnItems.Add(column);
			}

			// Loop through columns
			var columnIndex = 0;
			foreach (var el in this.columnItems)
			{
				// Create columns
				var col = new ColumnHeader()
				{
					DisplayIndex = columnIndex,
					Text = el.DisplayName,
					Width = el.Width
				};

				// Create sorting properties for the SortType input 
			  var cHeader = new ColumnHeaderDetails();
				// ColumnDetails is filled in the same order as Columns, so entry i describes
				// column i.
				cHeader.SortType = el.SortDataType;

				// Add to details for sorting options
				this.objectList.ColumnDetails.Add(cHeader);

				// Add column to list
				this.objectList.Columns.Add(col);

				// Increment column
				columnIndex++;
			}

			// Check for user options
			var classHelper = new AttributesHelperCollection(argumentType.GetCustomAttributes(true));

			var atr = classHelper.GetFirstAttribute<CollectionOptionsAttribute>();
			// Attribute values are kept separately so they can override the matching properties in
			// SetColumnSort, UpdateButtonVisibility, SaveSettings and LoadSettings.
			if (atr != null)
			{
				this.memberProductFolderFromAttribute = atr.ProductFolder;
				this.memberProductXmlFileFromAttribute = atr.XmlFile;

				// The ...Set flags tell an explicitly set attribute value from its default. An
				// unset value leaves -1 or null here, so the matching property applies instead.
				this.memberDefaultSortedColumnIndexFromAttribute = atr.defaultSortedColumnIndexSet ? atr.DefaultSortedColumnIndex : -1;
				this.memberDefaultSortedColumnOrderFromAttribute = atr.defaultSortedColumnOrderSet ? atr.DefaultSortedColumnOrder : default(SortOrder?);
				this.memberAllowColumnReorderFromAttribute = atr.allowColumnReorderSet ? atr.AllowColumnReorder : default(bool?);
				this.memberColumnSortingFromAttribute = atr.columnSortingOptionsSet ? atr.ColumnSortingOptions : default(ColumnSortingOptions?);
			}

      // Set the images
      // Custom image list
      // Custom item image
      // Look for an attribute
      if (this.memberCustomImageList != null)
      {
        // A custom image list takes priority over ListItemImage and the attribute image; choosing
        // per-row image indexes is then up to ObjectUpdated handlers.
        this.objectList.SmallImageList = memberCustomImageList;
      }
      else
      {
        // Clear out small image list links
        this.objectList.SmallImageList = null;

        // The internal list is rebuilt with at most one image, which is why every row uses
        // ImageIndex 0.
        this.imageList.Images.Clear();

        if (this.memberListItemImage != null)
        {
          this.imageList.Images.Add(this.memberListItemImage);
          this.objectList.SmallImageList = this.imageList;
        }
        else if (atr != null)
        {
          // Get image from namespace
          var image = FormObjectEditor.GetEmbeddedImage(argumentType.Assembly, atr.ImageNamespacePath);

          // The image is looked up in the element type's own assembly at the attribute's
          // ImageNamespacePath.
          this.imageList.Images.Add(image);
          this.objectList.SmallImageList = this.imageList;
        }
      }

			// The saved layout is loaded only after the columns exist, so it can be applied to
			// them.
			this.LoadSettings();

			// Sorting comes after the layout is restored; it does nothing until the control has
			// loaded.
			this.SetColumnSort();

			// From here on column changes count as user changes again.
			this.building = false;
		}

    /// <summary>
    /// Sets the manual sorting of the columns.
    /// </summary>
    private void SetColumnSort()
    {
      // Do not run when not all loaded
      if ((this.hasLoaded == false) || (this.DesignMode == true))
      {
        // Smoothe out buton visibility sort settings if visible
        this.UpdateButtonVisibility();
        
        // Before OnLoad completes, or in the designer, only the buttons are refreshed and the list
        // view's sort settings stay untouched.
        return;
      }

      // The attribute's option wins over ColumnSorting, as it does for the buttons.
      switch (this.memberColumnSortingFromAttribute ?? this.memberColumnSorting)
      {
          // Sort code, look below
        case ColumnSortingOptions.SortBySortDataType:

          // AutoSort with clickable headers lets the user sort by clicking a column header.
          this.objectList.AutoSort = true;
          this.objectList.HeaderStyle = ColumnHeaderStyle.Clickable;

          var defaultSortIndex = this.memberDefaultSortedColumnIndex;

          // The attribute index wins when above -1. Example: property 2 and attribute -1 sort by
          // column 2; property 2 and attribute 0 sort by column 0.
          if (this.memberDefaultSortedColumnIndexFromAttribute > -1)
          {
            defaultSortIndex = this.memberDefaultSortedColumnIndexFromAttribute;
          }

          // With both indexes at -1 the list view's existing default column is left as it is.
          if (defaultSortIndex > -1)
          {
            this.objectList.AutoSortDefaultColumnIndex = defaultSortIndex;
          }

          var defaultOrder = this.memberDefaultSortedColumnOrder;
          if (this.memberDefaultSortedColumnOrderFromAttribute.HasValue == true)
          {
            defaultOrder = this.memberDefaultSortedColumnOrderFromAttribute.Value;
          }
          this.objectList.AutoSortDefaultSortOrder = defaultOrder;

          // Re-sorts the rows already in the list with the new settings.
          this.objectList.Sort();
          break;
          // Manual & no sorting need the same option
        case ColumnSortingOptions.NoSorting:
        // Both turn off automatic sorting and make headers non-clickable; ManualSorting differs
        // only in showing the move buttons.
        case ColumnSortingOptions.ManualSorting:

          this.objectList.AutoSort = false;
          this.objectList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
          break;
      }

      // Determine column reorder from attribute else from the main property value
      var columnReorder = this.memberAllowColumnReorder;
      if (this.memberAllowColumnReorderFromAttribute.HasValue == true)
      {
        columnReorder = this.memberAllowColumnReorderFromAttribute.Value;
      }
      // The attribute setting wins over AllowColumnReorder whenever the attribute set it.
      this.objectList.AllowColumnReorder = columnReorder;

      this.UpdateButtonVisibility();
    }

    /// <summary>
    /// Updates the custom and default button visibility. Can be called later to load the current
    /// settings and modify the buttons. For example if one changes the enabled properties when
    /// a list item changes.
    /// </summary>
    private void UpdateButtonVisibility()
    {
      // Add button visibility
      this.addButton.Visible = this.memberShowAddButton;

      // Disable or enabled the delete button
      this.deleteButton.Visible = this.memberShowDeleteButton;
      // Delete and edit act on the selection, so they are disabled without one; edit also needs
      // AllowEditing.
      this.deleteButton.Enabled = this.objectList.HasSelection;

      // Disable or enabled the edit button
      this.editButton.Visible = this.memberShowEditButton;
      this.editButton.Enabled = this.objectList.HasSelection && this.memberAllowEditing;

      // Disable or enable the custom buttons
      this.customButton1.Enabled = this.memberCustomButton1Enabled;
      this.customButton1.Visible = this.memberCustomButton1Visible;
      this.customButton1.Text = this.memberCustomButton1Text;
      // ImageAndText only when an image was set, otherwise text only.
      this.customButton1.DisplayStyle =
        (this.memberCustomButton1Image != null) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;

      this.customButton2.Enabled = this.memberCustomButton2Enabled;
      this.customButton2.Visible = this.memberCustomButton2Visible;
      this.customButton2.Text = this.memberCustomButton2Text;
      this.customButton2.DisplayStyle =
        (this.memberCustomButton2Image != null) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text; 

      this.customButton3.Enabled = this.memberCustomButton3Enabled;
      this.customButton3.Visible = this.memberCustomButton3Visible;
      this.customButton3.Text = this.memberCustomButton3Text;
      this.customButton3.DisplayStyle =
        (this.memberCustomButton3Image != null) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text; 

      this.customButton4.Enabled = this.memberCustomButton4Enabled;
      this.customButton4.Visible = this.memberCustomButton4Visible;
      this.customButton4.Text = this.memberCustomButton4Text;
      this.customButton4.DisplayStyle =
        (this.memberCustomButton4Image != null) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text; 

      // Get current sort setting from var or attribute
      var columnSorting = memberColumnSortingFromAttribute.HasValue ? memberColumnSortingFromAttribute.Value : memberColumnSorting;

      // If no buttons shown then hide separator
      this.separator.Visible =
        (this.memberShowAddButton || this.memberShowDeleteButton
        || this.memberShowEditButton || columnSorting == ColumnSortingOptions.ManualSorting)
        && (this.memberCustomButton1Visible 
        || this.memberCustomButton2Visible
        || this.memberCustomButton3Visible 
        || this.memberCustomButton4Visible);

      // Determine if to show move up and down buttons based on sort type
      this.moveUp.Enabled = this.objectList.CanMoveUp;
      // CanMoveUp and CanMoveDown are re-read on every selection change, because they depend on
      // which rows are selected.
      this.moveDown.Enabled = this.objectList.CanMoveDown;

      // Move buttons appear only for ManualSorting, where the user sets the order and it is
      // written back to the collection.
      this.moveDown.Visible = this.moveUp.Visible = 
        columnSorting == ColumnSortingOptions.ManualSorting;

      // The separator before the move buttons shows only when a standard button sits to its left
      // and the move buttons are shown. Example: all three standard buttons hidden under
      // ManualSorting gives no separator.
      this.separatorUpDown.Visible = (this.memberShowAddButton || this.memberShowDeleteButton || this.memberShowEditButton)
        && columnSorting == ColumnSortingOptions.ManualSorting;
    }

    /// <summary>
    /// Inserts the object into the item list.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="select">if set to <c>true</c> [select and ensure visible].</param>
    /// <param name="index">The index.</param>
		private ListViewItem InsertIntoItemList(object item, bool select, int index = -1)
		{
			// Insert at specific item
			if (index == -1)
			{
				// Or at end
				index = this.objectList.Items.Count;
			}

			// The object lives in Tag; UpdateItem, EditItem, DeleteItems and ReindexCollection all
			// read it back from there.
			var listItem = new ListViewItem();
			listItem.Tag = item;
			
			// Add items and empty text for subitems
			for (var i = 1; i < this.columnItems.Count; i++)
			{
				// A new ListViewItem already has one sub-item holding its own text, so only Count
				// - 1 more are added. Example: 3 columns gives 2 added and 3 sub-items in total.
				listItem.SubItems.Add("");
			}

			// Update values into list item
			this.UpdateItem(listItem);

			// Index 0 is the single image SetupColumns put in the internal list, or the first
			// image of a custom list.
			listItem.ImageIndex = 0;
			this.objectList.Items.Add(listItem);
		
			if (select == true)
			{
				// Clearing first leaves the new row as the only selected one, scrolled into view.
				this.objectList.SelectedItems.Clear();

				listItem.Selected = true;
				listItem.EnsureVisible();
			}

			return listItem;
		}

    /// <summary>
    /// Updates the visible item in the list using the bound object and its properties.
    /// </summary>
    /// <param name="listItem">The list item.</param>
		public void UpdateItem(ListViewItem listItem)
		{
			// Get item from list
			var item = listItem.Tag;

			// The column index is also the sub-item index, and sub-item 0 is the row's own Text.
			var index = 0;
			foreach (var el in this.columnItems)
			{
				// Set column text
				listItem.SubItems[index].Text = this.GetValuePrepared(el, item);
				index++;
			}
		}

    /// <summary>
    /// Gets the formatted value based on the passed column and item.
    /// </summary>
    /// <param name="column">The column.</param>
    /// <param name="item">The item.</param>
		private string GetValuePrepared(CollectionColumnItem column, object item)
		{
			var value = column.GetValue(item);

      // A formatter handles every value, including null, and bypasses the defaults below.
      if (column.Formatter != null)
      {
        return column.Formatter.Format(value);
      }

			if (value == null)
			{
        // Null shows as an empty cell.
        return "";
			}
      
      if (value is string)
      {
        return value as string;
      }

      if (value is DateTime)
      {
        // Dates show only the date part, in the current culture's short date format; any time of
        // day is dropped.
        return ((DateTime)value).ToShortDateString();
      }

      if (value is bool)
      {
        return ((bool)value).ToString();
      }

      // Everything else uses ToString, so the text depends on the type's own override.
      return value.ToString();
		}

    /// <summary>
    /// Adds a new item to the list and selects it.
    /// </summary>
		public void AddItem()
		{
      // Disabling add hides the button and also turns the Insert key and the context menu entry
      // into no-ops, since both call this method.
      if (this.memberShowAddButton == false)
      {
        return;
      }

			var collectionType = this.memberSelectedCollection.GetType();

			if (collectionType.IsGenericType == true)
			{
				var list = (IList)this.memberSelectedCollection;

				// Create new item
				var argumentType = collectionType.GetGenericArguments()[0];
				// The element type needs a public parameterless constructor, otherwise
				// Activator.CreateInstance throws.
				var item = Activator.CreateInstance(argumentType);

				// Edit the item before it is added to the collection
				if (this.memberAddMode == ObjectCollectionEditorControlAddMode.EditBeforeAdding)
				{
					using (var dialog = new ObjectEditorDialog())
					{
						dialog.Collection = (IList)this.memberSelectedCollection;
						dialog.SelectedObject = item;

						// Cancelling discards the new object; nothing is added to the list view or
						// the collection and no event is raised.
						if (dialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}
					}
				}

				// Insert the new item into the list
				var listItem = this.InsertIntoItemList(item, true);

				// Editing can take place after the item has been add to the listitem
				if (this.memberAddMode == ObjectCollectionEditorControlAddMode.AddAndEdit)
				{
					// In AddAndEdit the row already exists; the dialog result is not checked, so
					// the item is kept and added to the collection either way.
					using (var dialog = new ObjectEditorDialog())
					{
						dialog.Collection = (IList)this.memberSelectedCollection;
						dialog.SelectedObject = item;
						dialog.ShowDialog();

						// Update the item
						this.UpdateItem(listItem);
					}
				}

				// Add the item to the collection
				list.Add(item);

				// Send object update event type
				this.OnObjectUpdated(item, listItem, ObjectUpdatedType.Added);
			}
		}

    /// <summary>
    /// Deletes the selected item from the list after prompting the user.
    /// </summary>
		public void DeleteItems()
		{
      // Disabling delete also ignores the Delete key, which arrives through
      // objectList_ItemDeleted.
      if (this.memberShowDeleteButton == false)
      {
        return;
      }

			var list = (IList)this.memberSelectedCollection;

			if (this.objectList.HasSelection == false)
			{
				return;
			}
			
			if (this.memberAskBeforeDeleting)
			{
        // A single selection is named by the first row's text; several are only counted. Example:
        // 3 selected rows gives "Are you sure you want to delete the 3 selected items?".
        var msg = "Are you sure you want to delete the selected item: '" + objectList.FirstSelectedItem.Text + "'?";

        if (objectList.SelectedItems.Count > 1)
        {
          msg = "Are you sure you want to delete the " + objectList.SelectedItems.Count + " selected items?";
        }

				var result = MessageBox.Show(
          msg, 
          "Delete Item(s)", 
          MessageBoxButtons.YesNo, 
          MessageBoxIcon.Question);

				// Only an explicit No aborts; with AskBeforeDeleting off there is no prompt at
				// all.
				if (result == DialogResult.No)
				{
					return;
				}
			}

      this.objectList.BeginUpdate();
      
      // Loop selected items and remove
      foreach (ListViewItem item in this.objectList.SelectedItems)
      {
        // IList.Remove drops the first element equal to the Tag; if the collection holds equal
        // objects, that may not be the instance shown in this row.
        var itemTag = item.Tag;

        // Remove from collection
        list.Remove(itemTag);

        this.objectList.RemoveItemSelectNext(item);
      }

      this.objectList.EndUpdate(); 
		}

    /// <summary>
    /// Edits the selected item in the list using the object editor dialog.
    /// </summary>
		public void EditItem()
		{
      if (this.memberAllowEditing == false)
      {
        return;
      }

			// Only the first selected object is edited, even when several rows are selected.
			if (this.objectList.HasSelection == true)
			{
				using (var dialog = new ObjectEditorDialog())
				{
					dialog.Collection = (IList)this.memberSelectedCollection;
					dialog.SelectedObject = this.objectList.FirstSelectedItem.Tag;

					// The row is refreshed and ObjectUpdated raised only on OK; on cancel the row
					// text is left as it was.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						this.UpdateItem(this.objectList.FirstSelectedItem);

            // Send object update event type
            this.OnObjectUpdated(this.objectList.FirstSelectedItem.Tag, this.objectList.FirstSelectedItem, ObjectUpdatedType.Edited);
					}
				}
			}
		}

    /// <summary>
    /// Moves selected items up one space.
    /// </summary>
		public void MoveUp()
		{
			this.objectList.MoveSelectedItemsUp();
			// Rebuild the collection from the list view so its order matches the new display
			// order.
			this.ReindexCollection();
		}

    /// <summary>
    /// Moves selected items down one space.
    /// </summary>
		public void MoveDown()
		{
			this.objectList.MoveSelectedItemsDown();
			this.ReindexCollection();
    }

    /// <summary>
    /// Invokes the custom button.
    /// </summary>
    /// <param name="index">The index.</param>
    public void InvokeCustomButton(int index)
    {
      // The index is zero-based: 0 raises CustomButton1Click and 3 raises CustomButton4Click.
      if (index < 0 || index > 3)
      {
        throw new ArgumentOutOfRangeException("index", index, "The parameter: index must be between 0 and 3 inclusive.");
      }

      switch (index)
      {
        case 0:
          // Each handler gets a fresh list copied from the current selection, so changing that
          // list does not touch the list view's selection.
          this.OnCustomButton1Click(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());
          break;
        case 1:
          this.OnCustomButton2Click(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());
          break;
        case 2:
          this.OnCustomButton3Click(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());
          break;
        case 3:
          this.OnCustomButton4Click(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());
          break;
      }
    }
   
    /// <summary>
    /// Saves the settings.
    /// </summary>
		public void SaveSettings()
		{
			// Skipped during SetupColumns and before load, so restoring a layout is not
			// immediately written back.
			if (this.building == true || this.hasLoaded == false)
			{
				return;
			}

			var productFolder = this.memberProductFolder;
			// Attribute values override the properties only when they are non-blank.
			if (string.IsNullOrWhiteSpace(this.memberProductFolderFromAttribute) == false)
			{
				productFolder = this.memberProductFolderFromAttribute;
			}
			var xml = this.memberProductXmlFile;
			if (string.IsNullOrWhiteSpace(this.memberProductXmlFileFromAttribute) == false)
			{
				xml = this.memberProductXmlFileFromAttribute;
			}

			// Saving needs both a folder and a file name; otherwise nothing is written.
			if (string.IsNullOrWhiteSpace(productFolder) == true ||
				string.IsNullOrWhiteSpace(xml) == true)
			{
				return;
			}

			this.objectList.SaveToApplicationSettings(productFolder, xml);
		}

    /// <summary>
    /// Loads the settings.
    /// </summary>
		public void LoadSettings()
		{
		  // Same precedence as SaveSettings: a non-blank attribute value replaces the property
		  // value.
		  var productFolder = this.memberProductFolder;
		  if (string.IsNullOrWhiteSpace(this.memberProductFolderFromAttribute) == false)
		  {
		    productFolder = this.memberProductFolderFromAttribute;
		  }
		  var xml = this.memberProductXmlFile;
		  if (string.IsNullOrWhiteSpace(this.memberProductXmlFileFromAttribute) == false)
		  {
		    xml = this.memberProductXmlFileFromAttribute;
		  }


		  // Without both names nothing is loaded and the columns keep the widths and order from
		  // the attributes.
		  if (string.IsNullOrWhiteSpace(productFolder) == true ||
		      string.IsNullOrWhiteSpace(xml) == true)
		  {
		    return;
		  }

		  // SetupColumns calls this while building is true, so the restored layout is not saved
		  // straight back.
		  this.objectList.LoadFromApplicationSettings(productFolder, xml);
		}

    /// <summary>
    /// Reindexes the collection based on the item list.
    /// </summary>
		public void ReindexCollection()
		{
			var list = (IList)this.memberSelectedCollection;
			// The collection is cleared and refilled in list view order. Example: rows shown as B,
			// A, C leave the collection as B, A, C, whatever its order was before.
			list.Clear();

			foreach (ListViewItem item in this.objectList.Items)
			{
				list.Add(item.Tag);
			}
		}

		#endregion

		#region events

    /// <summary>
    /// Handles the Click event of the addButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void addButton_Click(object sender, EventArgs e)
    {
      this.AddItem();
    }

    /// <summary>
    /// Handles the SelectedIndexChanged event of the objectList control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void objectList_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Buttons are refreshed on every selection change because delete, edit and move states
      // depend on the selection.
      this.UpdateButtonVisibility();

      // Create a clone of the selected items list so that its not editable
      // by the user.
      this.OnSelectionChanged(this.objectList.SelectedItems.Cast<ListViewItem>().ToList());
    }

    /// <summary>
    /// Handles the Click event of the deleteButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void deleteButton_Click(object sender, EventArgs e)
    {
      this.DeleteItems();
    }

    /// <summary>
    /// Handles the Click event of the editButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void editButton_Click(object sender, EventArgs e)
    {
      this.EditItem();
    }

    /// <summary>
    /// Handles object editing trigger via double click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void objectList_DoubleClick(object sender, EventArgs e)
    {
      this.EditItem();
    }

    /// <summary>
    /// Handles object list delete trigger from delete key.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void objectList_ItemDeleted(object sender, EventArgs e)
    {
      // The Delete key takes the same path as the delete button, so ShowDeleteButton and
      // AskBeforeDeleting apply to it too.
      this.deleteButton_Click(null, null);
    }
    
    /// <summary>
    /// Handles the Click event of the moveUp control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void moveUp_Click(object sender, EventArgs e)
    {
      this.MoveUp();
    }

    /// <summary>
    /// Handles the Click event of the moveDown control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void moveDown_Click(object sender, EventArgs e)
    {
      this.MoveDown();
    }

    /// <summary>
    /// Handles the Click event of the customButton1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void customButton1_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(0);
    }

    /// <summary>
    /// Handles the Click event of the customButton2 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void customButton2_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(1);
    }

    /// <summary>
    /// Handles the Click event of the customButton3 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void customButton3_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(2);
    }

    /// <summary>
    /// Handles the Click event of the customButton4 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void customButton4_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(3);
    }

    /// <summary>
    /// Handles the column order changed event to save the column settings.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void objectList_ColumnOptionChanged(object sender, System.EventArgs e)
    {
      // SaveSettings checks the same two conditions itself; this test only avoids the call.
      if (this.hasLoaded == true && this.building == false)
      {
        this.SaveSettings();
      }
    }

    /// <summary>
    /// Handles the KeyDown event of the objectList control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
    void objectList_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Insert)
      {
        // Insert adds through AddItem, so ShowAddButton and AddMode apply to it as well.
        this.AddItem();
      }
    }

    /// <summary>
    /// Handler for opening the context menu in order to modify its visibility.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
    void contextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      // Add button visibility
      this.addToolStripMenuItem.Visible = this.memberShowAddButton;

      // Disable or enabled the delete button
      this.deleteToolStripMenuItem.Visible = this.memberShowDeleteButton;
      // The menu items are set up each time the menu opens, mirroring UpdateButtonVisibility,
      // because the property setters only refresh the toolbar.
      this.deleteToolStripMenuItem.Enabled = this.objectList.HasSelection;

      // Disable or enabled the edit button
      this.editToolStripMenuItem.Visible = this.memberShowEditButton;
      this.editToolStripMenuItem.Enabled = this.objectList.HasSelection && this.memberAllowEditing;

      // Disable or enable the custom buttons
      this.customButton1ToolStripMenuItem.Enabled = this.memberCustomButton1Enabled;
      this.customButton1ToolStripMenuItem.Visible = this.memberCustomButton1Visible;
      this.customButton1ToolStripMenuItem.Text = this.memberCustomButton1Text;

      this.customButton2ToolStripMenuItem.Enabled = this.memberCustomButton2Enabled;
      this.customButton2ToolStripMenuItem.Visible = this.memberCustomButton2Visible;
      this.customButton2ToolStripMenuItem.Text = this.memberCustomButton2Text;

      this.customButton3ToolStripMenuItem.Enabled = this.memberCustomButton3Enabled;
      this.customButton3ToolStripMenuItem.Visible = this.memberCustomButton3Visible;
      this.customButton3ToolStripMenuItem.Text = this.memberCustomButton3Text;

      this.customButton4ToolStripMenuItem.Enabled = this.memberCustomButton4Enabled;
      this.customButton4ToolStripMenuItem.Visible = this.memberCustomButton4Visible;
      this.customButton4ToolStripMenuItem.Text = this.memberCustomButton4Text;

      // Get current sort setting from var or attribute
      var columnSorting = memberColumnSortingFromAttribute.HasValue ? memberColumnSortingFromAttribute.Value : memberColumnSorting;

      // If no buttons shown then hide separator
      this.toolStripMenuItem1.Visible =
        (this.memberShowAddButton || this.memberShowDeleteButton
        || this.memberShowEditButton || columnSorting == ColumnSortingOptions.ManualSorting)
        && (this.memberCustomButton1Visible
        || this.memberCustomButton2Visible
        || this.memberCustomButton3Visible
        || this.memberCustomButton4Visible);

      // Determine if to show move up and down buttons based on sort type
      this.moveUpToolStripMenuItem.Enabled = this.objectList.CanMoveUp;
      this.moveDownToolStripMenuItem.Enabled = this.objectList.CanMoveDown;

      // Like the toolbar, the move items follow the attribute's sorting option first and the
      // ColumnSorting property otherwise.
      this.moveDownToolStripMenuItem.Visible = this.moveUpToolStripMenuItem.Visible =
        columnSorting == ColumnSortingOptions.ManualSorting;

      // Shown only when a standard item sits above it and the move items are visible.
      this.toolStripMenuItem2.Visible = 
        (this.memberShowAddButton || this.memberShowDeleteButton || this.memberShowEditButton)
        && columnSorting == ColumnSortingOptions.ManualSorting;
    }

    /// <summary>
    /// Handler for the context menu add item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void addToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.AddItem();
    }

    /// <summary>
    /// Handler for the context menu delete item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.DeleteItems();
    }

    /// <summary>
    /// Handler for the context menu edit item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void editToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.EditItem();
    }

    /// <summary>
    /// Handler for the context menu move up item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.MoveUp();
    }

    /// <summary>
    /// Handler for the context menu move down item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.MoveDown();
    }

    /// <summary>
    /// Handler for the context menu move custom button 1 click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void customButton1ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(0);
    }

    /// <summary>
    /// Handler for the context menu move custom button 2 click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void customButton2ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(1);
    }

    /// <summary>
    /// Handler for the context menu move custom button 3 click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void customButton3ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(2);
    }

    /// <summary>
    /// Handler for the context menu move custom button 4 click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void customButton4ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.InvokeCustomButton(3);
    }
    #endregion

		#region component designer

		private IContainer components = null;
		/// <summary>
		/// Members used here such as ColumnDetails, HasSelection, CanMoveUp and
		/// SaveToApplicationSettings belong to ListViewEx.
		/// </summary>
		private ListViewEx objectList;
		private ToolStrip toolbar;
		private ToolStripButton addButton;
		private ToolStripButton deleteButton;
		private ToolStripButton editButton;
		private ImageList imageList;
		private Label evaluation;
		private ToolStripSeparator separator;
		private ToolStripButton customButton1;
		private ToolStripButton customButton2;
		private ToolStripButton customButton3;
		private ToolStripButton customButton4;
		private ToolStripSeparator separatorUpDown;
		private ToolStripButton moveUp;
		private ToolStripButton moveDown;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem addToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem moveUpToolStripMenuItem;
		private ToolStripMenuItem moveDownToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem customButton1ToolStripMenuItem;
		private ToolStripMenuItem customButton2ToolStripMenuItem;
		private ToolStripMenuItem customButton3ToolStripMenuItem;
		private ToolStripMenuItem customButton4ToolStripMenuItem;

    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns imageList and contextMenuStrip, which were created with it as their
			// container.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

    /// <summary>
    /// Creates and lays out the child controls.
    /// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			var resources = new ComponentResourceManager(typeof(ObjectCollectionEditorControl));
			this.toolbar = new ToolStrip();
			this.addButton = new ToolStripButton();
			this.deleteButton = new ToolStripButton();
			this.editButton = new ToolStripButton();
			this.separatorUpDown = new ToolStripSeparator();
			this.moveUp = new ToolStripButton();
			this.moveDown = new ToolStripButton();
			this.separator = new ToolStripSeparator();
			this.customButton1 = new ToolStripButton();
			this.customButton2 = new ToolStripButton();
			this.customButton3 = new ToolStripButton();
			this.customButton4 = new ToolStripButton();
			this.imageList = new ImageList(this.components);
			this.evaluation = new Label();
			this.objectList = new ListViewEx();
			this.contextMenuStrip = new ContextMenuStrip(this.components);
			this.addToolStripMenuItem = new ToolStripMenuItem();
			this.deleteToolStripMenuItem = new ToolStripMenuItem();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.moveUpToolStripMenuItem = new ToolStripMenuItem();
			this.moveDownToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripSeparator();
			this.customButton1ToolStripMenuItem = new ToolStripMenuItem();
			this.customButton2ToolStripMenuItem = new ToolStripMenuItem();
			this.customButton3ToolStripMenuItem = new ToolStripMenuItem();
			this.customButton4ToolStripMenuItem = new ToolStripMenuItem();
			this.toolbar.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();

			// toolbar
			this.toolbar.Enabled = false;
			this.toolbar.GripStyle = ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new ToolStripItem[]
			{
				this.addButton,
				this.deleteButton,
				this.editButton,
				this.separatorUpDown,
				this.moveUp,
				this.moveDown,
				this.separator,
				this.customButton1,
				this.customButton2,
				this.customButton3,
				this.customButton4
			});
			this.toolbar.Location = new Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.Size = new Size(446, 25);
			this.toolbar.TabIndex = 1;

			// addButton
			this.addButton.Image = Resources.Add;
			this.addButton.ImageTransparentColor = Color.Magenta;
			this.addButton.Name = "addButton";
			this.addButton.Size = new Size(49, 22);
			this.addButton.Text = "Add";
			this.addButton.ToolTipText = "Add item";
			this.addButton.Click += new EventHandler(this.addButton_Click);

			// deleteButton
			this.deleteButton.Enabled = false;
			this.deleteButton.Image = Resources.Delete;
			this.deleteButton.ImageTransparentColor = Color.Magenta;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new Size(60, 22);
			this.deleteButton.Text = "Delete";
			this.deleteButton.ToolTipText = "Delete selected items";
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);

			// editButton
			this.editButton.Enabled = false;
			this.editButton.Image = Resources.Edit;
			this.editButton.ImageTransparentColor = Color.Magenta;
			this.editButton.Name = "editButton";
			this.editButton.Size = new Size(47, 22);
			this.editButton.Text = "Edit";
			this.editButton.ToolTipText = "Edit first selected item";
			this.editButton.Click += new EventHandler(this.editButton_Click);

			// separatorUpDown
			this.separatorUpDown.Name = "separatorUpDown";
			this.separatorUpDown.Size = new Size(6, 25);

			// moveUp
			this.moveUp.Image = Resources.MoveUp;
			this.moveUp.ImageTransparentColor = Color.Magenta;
			this.moveUp.Name = "moveUp";
			this.moveUp.Size = new Size(23, 22);
			this.moveUp.ToolTipText = "Move item(s) up";
			this.moveUp.Click += new EventHandler(this.moveUp_Click);

			// moveDown
			this.moveDown.Image = Resources.MoveDown;
			this.moveDown.ImageTransparentColor = Color.Magenta;
			this.moveDown.Name = "moveDown";
			this.moveDown.Size = new Size(23, 22);
			this.moveDown.ToolTipText = "Move item(s) down";
			this.moveDown.Click += new EventHandler(this.moveDown_Click);

			// separator
			this.separator.Name = "separator";
			this.separator.Size = new Size(6, 25);

			// customButton1
			this.customButton1.Image = (Image)resources.GetObject("customButton1.Image");
			this.customButton1.ImageTransparentColor = Color.Magenta;
			this.customButton1.Name = "customButton1";
			this.customButton1.Size = new Size(23, 22);
			this.customButton1.Visible = false;
			this.customButton1.Click += new EventHandler(this.customButton1_Click);

			// customButton2
			this.customButton2.Image = (Image)resources.GetObject("customButton2.Image");
			this.customButton2.ImageTransparentColor = Color.Magenta;
			this.customButton2.Name = "customButton2";
			this.customButton2.Size = new Size(23, 22);
			this.customButton2.Visible = false;
			this.customButton2.Click += new EventHandler(this.customButton2_Click);

			// customButton3
			this.customButton3.Image = (Image)resources.GetObject("customButton3.Image");
			this.customButton3.ImageTransparentColor = Color.Magenta;
			this.customButton3.Name = "customButton3";
			this.customButton3.Size = new Size(23, 22);
			this.customButton3.Visible = false;
			this.customButton3.Click += new EventHandler(this.customButton3_Click);

			// customButton4
			this.customButton4.Image = (Image)resources.GetObject("customButton4.Image");
			this.customButton4.ImageTransparentColor = Color.Magenta;
			this.customButton4.Name = "customButton4";
			this.customButton4.Size = new Size(23, 22);
			this.customButton4.Visible = false;
			this.customButton4.Click += new EventHandler(this.customButton4_Click);

			// imageList
			this.imageList.ColorDepth = ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new Size(16, 16);
			this.imageList.TransparentColor = Color.Transparent;

			// evaluation
			this.evaluation.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.evaluation.AutoSize = true;
			this.evaluation.BackColor = Color.Gainsboro;
			this.evaluation.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			this.evaluation.ForeColor = Color.DarkGray;
			this.evaluation.Location = new Point(211, 248);
			this.evaluation.Name = "evaluation";
			this.evaluation.Size = new Size(225, 25);
			this.evaluation.TabIndex = 2;
			this.evaluation.Text = "EVALUATION COPY";

			// objectList
			this.objectList.AllowColumnReorder = true;
			this.objectList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.objectList.ContextMenuStrip = this.contextMenuStrip;
			this.objectList.Enabled = false;
			this.objectList.FullRowSelect = true;
			this.objectList.HideSelection = false;
			this.objectList.Location = new Point(0, 28);
			this.objectList.Name = "objectList";
			this.objectList.Size = new Size(446, 255);
			this.objectList.SmallImageList = this.imageList;
			this.objectList.TabIndex = 0;
			this.objectList.UseCompatibleStateImageBehavior = false;
			this.objectList.View = View.Details;
			this.objectList.ColumnOptionChanged += new EventHandler(this.objectList_ColumnOptionChanged);
			this.objectList.ItemDeleted += new EventHandler(this.objectList_ItemDeleted);
			this.objectList.SelectedIndexChanged += new EventHandler(this.objectList_SelectedIndexChanged);
			this.objectList.DoubleClick += new EventHandler(this.objectList_DoubleClick);
			this.objectList.KeyDown += new KeyEventHandler(this.objectList_KeyDown);

			// contextMenuStrip
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.addToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.editToolStripMenuItem,
				this.toolStripMenuItem1,
				this.moveUpToolStripMenuItem,
				this.moveDownToolStripMenuItem,
				this.toolStripMenuItem2,
				this.customButton1ToolStripMenuItem,
				this.customButton2ToolStripMenuItem,
				this.customButton3ToolStripMenuItem,
				this.customButton4ToolStripMenuItem
			});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new Size(165, 236);
			this.contextMenuStrip.Opening += new CancelEventHandler(this.contextMenuStrip_Opening);

			// addToolStripMenuItem
			this.addToolStripMenuItem.Image = Resources.Add;
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new Size(164, 22);
			this.addToolStripMenuItem.Text = "Add";
			this.addToolStripMenuItem.Click += new EventHandler(this.addToolStripMenuItem_Click);

			// deleteToolStripMenuItem
			this.deleteToolStripMenuItem.Image = Resources.Delete;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new Size(164, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);

			// editToolStripMenuItem
			this.editToolStripMenuItem.Image = Resources.Edit;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new Size(164, 22);
			this.editToolStripMenuItem.Text = "Edit";
			this.editToolStripMenuItem.Click += new EventHandler(this.editToolStripMenuItem_Click);

			// toolStripMenuItem1
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(161, 6);

			// moveUpToolStripMenuItem
			this.moveUpToolStripMenuItem.Image = Resources.MoveUp;
			this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
			this.moveUpToolStripMenuItem.Size = new Size(164, 22);
			this.moveUpToolStripMenuItem.Text = "Move Up";
			this.moveUpToolStripMenuItem.Click += new EventHandler(this.moveUpToolStripMenuItem_Click);

			// moveDownToolStripMenuItem
			this.moveDownToolStripMenuItem.Image = Resources.MoveDown;
			this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
			this.moveDownToolStripMenuItem.Size = new Size(164, 22);
			this.moveDownToolStripMenuItem.Text = "Move Down";
			this.moveDownToolStripMenuItem.Click += new EventHandler(this.moveDownToolStripMenuItem_Click);

			// toolStripMenuItem2
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new Size(161, 6);

			// customButton1ToolStripMenuItem
			this.customButton1ToolStripMenuItem.Name = "customButton1ToolStripMenuItem";
			this.customButton1ToolStripMenuItem.Size = new Size(164, 22);
			this.customButton1ToolStripMenuItem.Text = "Custom Button 1";
			this.customButton1ToolStripMenuItem.Click += new EventHandler(this.customButton1ToolStripMenuItem_Click);

			// customButton2ToolStripMenuItem
			this.customButton2ToolStripMenuItem.Name = "customButton2ToolStripMenuItem";
			this.customButton2ToolStripMenuItem.Size = new Size(164, 22);
			this.customButton2ToolStripMenuItem.Text = "Custom Button 2";
			this.customButton2ToolStripMenuItem.Click += new EventHandler(this.customButton2ToolStripMenuItem_Click);

			// customButton3ToolStripMenuItem
			this.customButton3ToolStripMenuItem.Name = "customButton3ToolStripMenuItem";
			this.customButton3ToolStripMenuItem.Size = new Size(164, 22);
			this.customButton3ToolStripMenuItem.Text = "Custom Button 3";
			this.customButton3ToolStripMenuItem.Click += new EventHandler(this.customButton3ToolStripMenuItem_Click);

			// customButton4ToolStripMenuItem
			this.customButton4ToolStripMenuItem.Name = "customButton4ToolStripMenuItem";
			this.customButton4ToolStripMenuItem.Size = new Size(164, 22);
			this.customButton4ToolStripMenuItem.Text = "Custom Button 4";
			this.customButton4ToolStripMenuItem.Click += new EventHandler(this.customButton4ToolStripMenuItem_Click);

			// ObjectCollectionEditorControl
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.evaluation);
			this.Controls.Add(this.toolbar);
			this.Controls.Add(this.objectList);
			this.Name = "ObjectCollectionEditorControl";
			this.Size = new Size(446, 283);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
  }
}
