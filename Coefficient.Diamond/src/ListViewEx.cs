using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Implements an extended version of the ListView control to provide for some extra features.
    /// </summary>
    internal class ListViewEx : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Enumerates extended ListView styles.
        /// </summary>
        public enum LVS_EX
        {
            /// <summary>
            /// Gridlines
            /// </summary>
            LVS_EX_GRIDLINES = 0x00000001,
            /// <summary>
            /// Subitem images
            /// </summary>
            LVS_EX_SUBITEMIMAGES = 0x00000002,
            /// <summary>
            /// Checkboxes
            /// </summary>
            LVS_EX_CHECKBOXES = 0x00000004,
            /// <summary>
            /// Track select
            /// </summary>
            LVS_EX_TRACKSELECT = 0x00000008,
            /// <summary>
            /// Header drag drop
            /// </summary>
            LVS_EX_HEADERDRAGDROP = 0x00000010,
            /// <summary>
            /// Full Row Select
            /// </summary>
            LVS_EX_FULLROWSELECT = 32,
            /// <summary>
            /// Single click activates items
            /// </summary>
            LVS_EX_ONECLICKACTIVATE = 0x00000040,
            /// <summary>
            /// Double-click required to activate
            /// </summary>
            LVS_EX_TWOCLICKACTIVATE = 0x00000080,
            /// <summary>
            /// Flat scroll bar
            /// </summary>
            LVS_EX_FLATSB = 0x00000100,
            /// <summary>
            /// Every member is a distinct single bit, so values combine with | into one mask that
            /// is passed as an int.
            /// </summary>
            LVS_EX_REGIONAL = 0x00000200,
            LVS_EX_INFOTIP = 0x00000400,
            /// <summary>
            /// Subitem underline on mouse over
            /// </summary>
            LVS_EX_UNDERLINEHOT = 0x00000800,
            /// <summary>
            /// Subitem underline on mouse out
            /// </summary>
            LVS_EX_UNDERLINECOLD = 0x00001000,
            /// <summary>
            /// Allows multiple work areas
            /// </summary>
            LVS_EX_MULTIWORKAREAS = 0x00002000,
            /// <summary>
            /// Shows tooltips for truncated labels
            /// </summary>
            LVS_EX_LABELTIP = 0x00004000,
            LVS_EX_BORDERSELECT = 0x00008000,
            LVS_EX_DOUBLEBUFFER = 0x00010000,
            LVS_EX_HIDELABELS = 0x00020000,
            LVS_EX_SINGLEROW = 0x00040000,
            LVS_EX_SNAPTOGRID = 0x00080000,
            LVS_EX_SIMPLESELECT = 0x00100000

        }

        /// <summary>
        /// Enumerates listview messages.
        /// </summary>
        public enum LVM
        {
            /// <summary>
            /// List view messages start at this base, so the two messages below are 0x1036 and
            /// 0x1037.
            /// </summary>
            LVM_FIRST = 0x1000,
            LVM_SETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 54),
            LVM_GETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 55)
        }

        /// <summary>
        /// Sends a message to the listview handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);
        
        /// <summary>
        /// Sets the extended control styyles.
        /// </summary>
        internal void SetExStyles()
        {
            // With a zero wParam mask, the lParam value replaces the whole extended style set. The
            // current styles are therefore read first and OR-ed in. Writing only the new bits
            // would clear every style already set.
            LVS_EX styles;
            styles = (LVS_EX)SendMessage(this.Handle, (int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            styles |= LVS_EX.LVS_EX_FULLROWSELECT | LVS_EX.LVS_EX_DOUBLEBUFFER;
            SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
        }
        /// <summary>
        /// Sets the extended control styles with style being the black bitwise list.
        /// </summary>
        internal void SetExStyles(LVS_EX exStyle)
        {
            // This uses the same read-modify-write as above. Bits in exStyle are only ever added,
            // so this overload cannot turn a style off.
            LVS_EX styles;
            styles = (LVS_EX)SendMessage(this.Handle, (int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            styles |= exStyle;
            SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
        }

        /// <summary>
        /// Gets or sets the headers associated with this control.
        /// </summary>
        private SerializableList<ListViewHeader> headers = new SerializableList<ListViewHeader>();

        /// <summary>
        /// Instantiates a new control.
        /// </summary>
        public ListViewEx()
        {
            // Field initializers run before the constructor body, so this replaces the null from
            // the field declaration.
            memberColumnDetails = new ColumnHeaderDetailsCollection(this);
            // SerializeHeaders only works in Details view, so the control starts there.
            this.View = System.Windows.Forms.View.Details;
            this.FullRowSelect = true;
            this.HideSelection = false;
            
        }
        /// <summary>
        /// Occurs when a column is changed in a way which impacts the XML serialization of a column collection.
        /// </summary>
        public event EventHandler ColumnOptionChanged;
        /// <summary>
        /// Implements the event.
        /// </summary>
        protected void OnColumnOptionChanged()
        {
            if (ColumnOptionChanged != null)
                this.ColumnOptionChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Occurs when an item is deleted via the keyboard.
        /// </summary>
        public event EventHandler ItemDeleted;
        /// <summary>
        /// Implements the event.
        /// </summary>
        protected void OnItemDeleted()
        {
            if (ItemDeleted != null)
                this.ItemDeleted(this, EventArgs.Empty);
        }
        /// <summary>
        /// AutoSort controls column-click sorting, re-sorting after saved headers load, the default
        /// sort on handle creation, and the redirect in Sort().
        /// </summary>
        private bool memberAutoSort = false;
        /// <summary>
        /// Gets or sets whether to perform automatic sorting using the ColumnDetails provided
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets whether to perform automatic sorting using the ColumnDetails provided")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool AutoSort
        {
            get { return memberAutoSort; }
            set { memberAutoSort = value; }
        }

        public bool HasSelection
        {
            get
            {
                return this.SelectedIndices.Count > 0;
            }
        }
        [Browsable(false)]
        public bool HasItems
        {
            get
            {
                return this.Items.Count > 0;
            }
        }
        [Browsable(false)]
        public bool IsFirstItemSelected
        {
            get
            {
                if (!HasItems) return false;
                return this.Items[0].Selected;
            }
        }
        [Browsable(false)]
        public bool IsLastItemSelected
        {
            get
            {
                if (!HasItems) return false;
                return this.Items[this.Items.Count - 1].Selected;
            }
        }
        [Browsable(false)]
        public ListViewItem FirstSelectedItem
        {
            get
            {
                if (!HasSelection) return null;
                return this.SelectedItems[0];
            }
        }
        [Browsable(false)]
        public int FirstSelectedIndex
        {
            get {
                // Returns -1 instead of throwing when nothing is selected.
                if (!HasSelection) return -1;
                return this.SelectedIndices[0];
            }
        }
        private ImageList memberSmallImageListNoAlpha;
        /// <summary>
        /// Gets or sets the small image list being used when no alpha is required.
        /// </summary>
        [Category("Appearance")]
        [Description("A small image list that has no alpha blending for non-XP styled machines.")]
        [DefaultValue(null)]
        [Browsable(true)]
        public ImageList SmallImageListNoAlpha
        {
            get { return memberSmallImageListNoAlpha; }
            set { memberSmallImageListNoAlpha = value; }
        }

        private ColumnHeaderDetailsCollection memberColumnDetails = null;
        
        /// <summary>
        /// Gets the column details for the current listview.
        /// </summary>
        [Category("Behavior")]
        [Description("The column details which describe sorting for columns.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ColumnHeaderDetailsCollection ColumnDetails
        {
            get { return memberColumnDetails; }
        }

        private int memberAutoSortDefaultColumnIndex = 0;

        /// <summary>
        /// Gets the default column to select.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the index of the column which is to be the default sort when the control loads")]
        [DefaultValue(0)]
        [Browsable(true)]
        public int AutoSortDefaultColumnIndex
        {
            get { return memberAutoSortDefaultColumnIndex; }
            set { memberAutoSortDefaultColumnIndex = value; }
        }
        private SortOrder memberAutoSortDefaultSortOrder = SortOrder.Ascending;
        /// <summary>
        /// Gets or sets the default sort order for the default column
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the default sort order to apply to the default column")]
        [DefaultValue(SortOrder.Ascending)]
        [Browsable(true)]
        public SortOrder AutoSortDefaultSortOrder
        {
            get { return memberAutoSortDefaultSortOrder; }
            set { memberAutoSortDefaultSortOrder = value; }
        }

        /// <summary>
        /// Both this and SaveFileName must be non-blank for LoadFromApplicationSettings to read
        /// anything.
        /// </summary>
        private string memberProductFolder;

        /// <summary>
        /// Gets or sets the product folder to save to in the users AppData folder
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the product folder to perform save operations to")]
        [DefaultValue(null)]
        [Browsable(true)]
        public string ProductFolder
        {
            get { return memberProductFolder; }
            set { memberProductFolder = value; }
        }

        private string memberSaveFileName;

        /// <summary>
        /// Gets or sets the save file name to save to
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the name of the save file in the ProductFolder to save the columns to")]
        [DefaultValue(null)]
        [Browsable(true)]
        public string SaveFileName
        {
            get { return memberSaveFileName; }
            set { memberSaveFileName = value; }
        }

        [Category("Appearance")]
        [Description("Gets whether we can currently delete")]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool CanDelete
        {
            get { return this.HasSelection; }
        }
        [Category("Appearance")]
        [Description("Gets whether we can move an item up.")]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool CanMoveUp
        {
            get {
                if (!HasSelection) return false;
                // SelectedItems is in index order, so the first selected item has the lowest index
                // in the selection.
                return this.Items.IndexOf(FirstSelectedItem) != 0;
            }
        }
        [Category("Appearance")]
        [Description("Gets whether we can move an item down.")]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool CanMoveDown
        {
            get {
                if (SelectedItems.Count < 1) return false;
                // Likewise, the last selected item has the highest index. Moving down is possible
                // while it is not the last row.
                return Items.IndexOf(this.SelectedItems[SelectedItems.Count - 1]) != Items.Count - 1;
            }
        }

        /// <summary>
        /// This is set while saved headers are applied. The width changes made there are then not
        /// fed back into the headers list through OnColumnWidthChanged.
        /// </summary>
        bool updating = false;
        /// <summary>
        /// Overrides the native control events to create the native control.
        /// </summary>
        protected override void OnCreateControl()
        {
            // The styles are sent to Handle, so they are applied after the base has created the
            // control. An exception while applying them is swallowed, and creation carries on.
            base.OnCreateControl();
            try
            {
                SetExStyles();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Selects the first item in the list view.
        /// </summary>
        public void SelectFirst()
        {
            if (HasItems)
            {
                this.SelectedIndices.Clear();
                // Clearing first makes the first item the only selection, even with MultiSelect.
                this.SelectedIndices.Add(0);
            }
        }
        /// <summary>
        /// Checks all items int he control.
        /// </summary>
        public void CheckAll()
        {
            foreach (ListViewItem item in this.Items)
                item.Checked = true;
        }
        /// <summary>
        /// Unchecks all items in the control.
        /// </summary>
        public void UncheckAll()
        {
            foreach (ListViewItem item in this.Items)
                item.Checked = false;
        }
        /// <summary>
        /// Inverts item checks in the control.
        /// </summary>
        public void InvertChecks()
        {
            foreach (ListViewItem item in this.Items)
                item.Checked = !item.Checked;
        }
        /// <summary>
        /// Moves the item to the top.
        /// </summary>
        public void MoveItemToTop(ListViewItem item)
        {
            // The item is removed before it is inserted because a ListViewItem can belong to only
            // one collection at a time. The same instance is reused.
            Items.Remove(item);
            Items.Insert(0, item);
        }
        /// <summary>
        /// Moves the item to the very bottom of the list.
        /// </summary>
        public void MoveItemToBottom(ListViewItem item)
        {
            Items.Remove(item);
            Items.Add(item);
        }
        /// <summary>
        /// Moves an item up one position or beeps if it cannot move more.
        /// </summary>
        public void MoveItemUp(ListViewItem item)
        {
            // The index is read before removal. Example: the item at 3 is removed and inserted at
            // 2, and the item that was at 2 moves to 3.
            int curr = item.Index;
            int next = curr - 1;

            // The top item cannot move up, so it stays put and a beep plays.
            if (next < 0)
            {
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            this.Items.Remove(item);
            this.Items.Insert(next, item);
            item.EnsureVisible();
        }
        /// <summary>
        /// Moves all selected items up if possible.
        /// </summary>
        public void MoveSelectedItemsUp()
        {
            // BeginUpdate and EndUpdate suppress repainting while several items move.
            this.BeginUpdate();
            // The topmost item moves first, and an item right below a selected item that stayed
            // put stays too, so a selected block at the top keeps its order.
            foreach (ListViewItem item in SelectedItems.Cast<ListViewItem>().ToList())
                if (item.Index == 0 || !this.Items[item.Index - 1].Selected)
                    this.MoveItemUp(item);
            EndUpdate();
        }
        /// <summary>
        /// Moves an item down one position or beeps if it cannot move further.
        /// </summary>
        public void MoveItemDown(ListViewItem item)
        {
            int curr = item.Index;
            int next = curr + 1;

            // The last item cannot move down. Example otherwise: the item at 1 is removed, the old
            // item 2 shifts to 1, and the item is inserted at 2.
            if (next > this.Items.Count - 1)
            {
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            this.Items.Remove(item);
            this.Items.Insert(next, item);
            item.EnsureVisible();
        }
        /// <summary>
        /// Moves all selected items dwon if possible.
        /// </summary>
        public void MoveSelectedItemsDown()
        {
            // The selection is copied because removing and reinserting items changes SelectedItems
            // during the loop.
            List<ListViewItem> selected = (from ListViewItem j in SelectedItems select j).ToList();
            // The lowest item moves first. Take selected items at 2 and 3. In forward order they
            // would swap with each other and end where they started. In reverse order, 3 moves to
            // 4 and then 2 moves to 3, so the block shifts down by one.
            selected.Reverse();
            this.BeginUpdate();
            foreach (ListViewItem item in selected)
                MoveItemDown(item);
            this.EndUpdate();
        }

        /// <summary>
        /// Adds and selects an item while ensuring that is visible.
        /// </summary>
        public ListViewItem AddSelectEnsureVisible(ListViewItem item)
        {
            // In single-select mode the old selection is cleared first. In multi-select mode the
            // new item joins the existing selection.
            if (!MultiSelect) { SelectedItems.Clear(); }
            Items.Add(item);
            item.Selected = true;
            item.EnsureVisible();
            return item;
        }

        /// <summary>
        /// Gets the tag object for the selected item or null if nothing is selected.
        /// </summary>
        public T SelectedTag<T>()
        {
            // Only the first selected item is used. Its Tag must be a T, or null when T is a
            // reference type, otherwise the cast throws.
            if (this.HasSelection)
                return (T)(FirstSelectedItem.Tag);
            else
                return default(T);
        }

        /// <summary>
        /// Serializes the header design to an XML string which may be stored elsewhere.
        /// </summary>
        public string SerializeHeaders()
        {
            // Column widths and order are only kept in Details view.
            if (this.View != View.Details)
                throw new InvalidOperationException("Serialize is only available in Details mode.");
            // If no headers are recorded yet, they are built from the current columns with column
            // 0 active and ascending. A list that was never sorted still saves its layout.
            if (this.headers.Count == 0)
                UpdateHeaders(0, SortOrder.Ascending);
            return this.headers.SerializeToXmlString();
        }
        /// <summary>
        /// Attempts to deserialize headers and apply the design.
        /// </summary>
        public void DeserializeHeaders(string headers)
        {
            // The loaded list replaces the current one before any column is touched.
            this.headers = SerializableList<ListViewHeader>.LoadFromXmlString<SerializableList<ListViewHeader>>(headers);
            this.updating = true;
            try
            {
                // Saved entries are matched to columns by position. Entries beyond the column
                // count are skipped, and columns without an entry keep their width and order. If
                // several entries are active, the last one wins.
                if (this.headers != null)
                {
                    int index = 0;
                    ListViewHeader active = null;
                    int activeIndex = -1;
                    foreach (ListViewHeader header in this.headers)
                    {
                        if (this.Columns.Count > index)
                        {
                            this.Columns[index].Width = header.Width;
                            this.Columns[index].DisplayIndex = header.DisplayIndex;
                            if (header.Activated)
                            {
                                active = header;
                                activeIndex = index;
                            }
                        }
                        index++;
                    }
                    this.RealizeProperties();
                    // The saved sort is reapplied only when AutoSort is on. Otherwise the items
                    // keep their current order.
                    if (active != null)
                        if (memberAutoSort)
                            this.SortByColumn(activeIndex, active.SortOrder);
                }
            }
            finally
            {
                // Reset even when a saved entry is refused, so later changes are recorded again.
                this.updating = false;
            }

        }
        /// <summary>
        /// Updates the headers definition.
        /// </summary>
        internal void UpdateHeaders(int activeColumn, SortOrder order)
        {
            // The list is rebuilt from scratch from each column's display index and width. Only
            // the entry at activeColumn is marked active, with the given order. An out-of-range
            // activeColumn leaves no column active.
            headers.Clear();

            int i = 0;
            foreach (ColumnHeader column in this.Columns)
            {
                ListViewHeader h = new ListViewHeader();
                h.DisplayIndex = column.DisplayIndex;
                h.Width = column.Width;
                if (i == activeColumn)
                {
                    h.Activated = true;
                    h.SortOrder = order;
                }
                headers.Add(h);
                i++;
            }
            this.OnColumnOptionChanged();
        }

        /// <summary>
        /// Updates just the structure ignoring the activation.
        /// </summary>
        internal void UpdateHeaders()
        {
            // Unlike the overload above, existing entries keep their Activated flag and SortOrder,
            // and only display index and width are refreshed. Columns beyond the list get new
            // inactive entries. Entries for columns that no longer exist are left in place.
            if (!this.DesignMode)
            {
                // An empty list is built in full, with column 0 active and ascending.
                if (headers.Count == 0)
                    this.UpdateHeaders(0, SortOrder.Ascending);
                else
                {
                    int i = 0;
                    foreach (ColumnHeader column in this.Columns)
                    {
                        if (headers.Count > i)
                        {
                            ListViewHeader item = headers[i];
                            item.DisplayIndex = column.DisplayIndex;
                            item.Width = column.Width;
                        }
                        else
                        {
                            ListViewHeader item = new ListViewHeader();
                            item.DisplayIndex = column.DisplayIndex;
                            item.Width = column.Width;
                            headers.Add(item);
                        }
                        i++;
                    }
                }
            }
            // The event is raised even in design mode, where the headers are not changed.
            this.OnColumnOptionChanged();
        }
        /// <summary>
        /// Sorts the list by the specific column.
        /// </summary>
        public void SortByColumn(int index)
        {
            // The column's stored order is reused rather than toggled. Toggling happens in
            // OnColumnClick.
            SortByColumn(index, this.GetColumnSortOrder(index));
        }
        /// <summary>
        /// Sortts by a specific column.
        /// </summary>
        public void SortByColumn(int index, SortOrder order)
        {
            // Rebuilding first guarantees that headers has an entry at index and that it is the
            // only active one.
            UpdateHeaders(index, order);
            ListViewHeader header = headers[index];
            if (header != null && index > -1)
            {
                ColumnHeaderDetails details = null;

                // A column without details sorts as text.
                if (this.memberColumnDetails.Count > index)
                    details = this.memberColumnDetails[index];

                SortDataType sortType = SortDataType.String;
                if (details != null)
                    sortType = details.SortType;

                header.SortOrder = order;

                // A SortType outside these four cases leaves the previous ListViewItemSorter in
                // place before sorting.
                switch (sortType)
                {
                    case SortDataType.String:
                        this.ListViewItemSorter = new ListViewStringComparer(index, order);
                        break;
                    case SortDataType.DateTime:
                        this.ListViewItemSorter = new ListViewDateTimeComparer(index, order);
                        break;
                    case SortDataType.Integer:
                        this.ListViewItemSorter = new ListViewIntegerComparer(index, order);
                        break;
                    case SortDataType.Double:
                        this.ListViewItemSorter = new ListViewDoubleComparer(index, order);
                        break;
                }
                // base.Sort is called directly, so the AutoSort redirect in Sort() cannot lead
                // back here.
                base.Sort();
            }
        }
        /// <summary>
        /// Gets the current column sort order or ascending.
        /// </summary>
        public SortOrder GetColumnSortOrder(int index)
        {
            // A column with no recorded entry defaults to Ascending.
            if (headers.Count > index)
            {
                ListViewHeader header = headers[index];
                return header.SortOrder;
            }
            return SortOrder.Ascending;
        }
        /// <summary>
        /// Gets the active sorted column or the first column if none is active.
        /// </summary>
        public int GetActiveSortedColumn()
        {
            // Returns the first active entry. With none active, or an empty list, column 0 is
            // reported.
            for (int i = 0; i < headers.Count; i++)
            {
                if (headers[i].Activated)
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Removes the item and then attempts to select the next item.
        /// </summary>
        public void RemoveItemSelectNext(ListViewItem item)
        {
            // The neighbour is selected before removal so that a selection survives. Example with
            // 5 items: removing index 4 selects index 3. Removing index 1 selects index 2, which
            // becomes index 1 once the item is gone. A lone item is removed with nothing selected.
            if (Items.Count > 1)
            {
                int lastIndex = Items.Count - 1;
                int index = item.Index;
                if (index >= lastIndex)
                    Items[lastIndex - 1].Selected = true;
                else
                {
                    Items[index + 1].Selected = true;
                }
            }
            item.Remove();
        }
        /// <summary>
        /// Gets the column index by the text inside that column (or -1 if not found)
        /// </summary>
        public int GetColumnIndexByText(string name)
        {
            // Header text is compared exactly, case-sensitively, and the first matching column
            // wins.
            int index = 0;
            foreach (ColumnHeader c in this.Columns)
            {
                if (c.Text == name)
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Loads the column configuration from the application settings.
        /// </summary>
        public void LoadFromApplicationSettings()
        {
            LoadFromApplicationSettings(this.ProductFolder, this.SaveFileName);
        }
        /// <summary>
        /// Loads the column configuration from the application settings.
        /// </summary>
        public void LoadFromApplicationSettings(string productFolder, string fileName)
        {
            // Without both names there is nothing to read, so nothing happens.
            if (string.IsNullOrWhiteSpace(productFolder) || string.IsNullOrWhiteSpace(fileName))
                return;

            string path = EnsureAppDataPath(productFolder);
            string save = Path.Combine(path, fileName);

            // Any error while reading or applying the file is swallowed, so a missing file is not
            // an error.
            try
            {
                string serialize = File.ReadAllText(save);
                DeserializeHeaders(serialize);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Saves the column configuration to the application settings.
        /// </summary>
        public void SaveToApplicationSettings()
        {
            SaveToApplicationSettings(ProductFolder, this.SaveFileName);
        }
        /// <summary>
        /// Saves the column configuration to the application settings.
        /// </summary>
        public void SaveToApplicationSettings(string productFolder, string fileName)
        {
            string path = EnsureAppDataPath(productFolder);
            string save = Path.Combine(path, fileName);
            // Any existing file is overwritten. The directory is created first if needed.
            File.WriteAllText(save, SerializeHeaders());
        }
        /// <summary>
        /// Ensures that the AppData folder has a path in it for the specified product folder.
        /// </summary>
        public static string EnsureAppDataPath(string productFolder)
        {
            // ApplicationData is the per-user roaming folder. CreateDirectory also creates missing
            // parent folders, so productFolder may contain nested names. A null productFolder
            // makes Path.Combine throw.
            string appdataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string saveDirectory = Path.Combine(appdataPath, productFolder);
            if (!Directory.Exists(saveDirectory))
                Directory.CreateDirectory(saveDirectory);
            return saveDirectory;
        }

        /// <summary>
        /// Updates the headers definition when column is reordered.
        /// </summary>
        protected override void OnColumnReordered(ColumnReorderedEventArgs e)
        {
            base.OnColumnReordered(e);
            // ColumnReordered is raised before the move takes effect, so the header still reports
            // its old DisplayIndex. Setting it here lets UpdateHeaders record the new position.
            e.Header.DisplayIndex = e.NewDisplayIndex;
            if (!updating)
                UpdateHeaders();
        }
        /// <summary>
        /// Updates the header design when the column width changes.
        /// </summary>
        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            // This is skipped while DeserializeHeaders applies saved widths.
            if (!updating)
                UpdateHeaders();
        }
        /// <summary>
        /// Sorts the ListView items. If automatic sorting is enabled, sortss by the active column.
        /// </summary>
        public new void Sort()
        {
            // This method hides ListView.Sort with new. A call through a ListView reference
            // therefore runs base.Sort and skips the AutoSort redirect.
            if (memberAutoSort)
                this.SortByColumn(this.GetActiveSortedColumn());
            else
                base.Sort();
        }
        /// <summary>
        /// Accounts for the listview style when the handle is created.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The no-alpha image list replaces SmallImageList only at run time, and only when
            // visual styles are not in use.
            if (!this.DesignMode && this.SmallImageListNoAlpha != null && System.Windows.Forms.Application.RenderWithVisualStyles == false)
                this.SmallImageList = this.SmallImageListNoAlpha;
            
            // Any existing column, the first included, gets the default sort.
            if (!this.DesignMode && this.AutoSort && this.AutoSortDefaultColumnIndex >= 0
                && this.AutoSortDefaultColumnIndex < this.Columns.Count)
                this.SortByColumn(this.AutoSortDefaultColumnIndex, this.AutoSortDefaultSortOrder);
        }

        /// <summary>
        /// Draws column headers.
        /// </summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);
        }

        /// <summary>
        /// Handles the column click event and automatically sorts the column if the sort details allow.
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (this.memberAutoSort)
            {
                if (!this.DesignMode)
                {
                    ListViewHeader header = null;
                    // A column with no recorded entry, or one that is not active, starts
                    // ascending. Clicking the active column flips it: Ascending becomes
                    // Descending, and Descending or None becomes Ascending.
                    if (this.headers.Count > e.Column)
                        header = this.headers[e.Column];

                    SortOrder order = SortOrder.Ascending;

                    if (header != null)
                        if (header.Activated)
                            if (header.SortOrder == SortOrder.Ascending)
                                order = SortOrder.Descending;
                            else
                                order = SortOrder.Ascending;

                    SortByColumn(e.Column, order);
                }
            }
        }
        /// <summary>
        /// Triggers double click keypresses when the enter key is pressed.
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Character 13 is the carriage return that Enter produces. DoubleClick is raised so
            // that Enter activates the item the same way a double click does.
            if (e.KeyChar == (char)13)
                this.OnDoubleClick(new EventArgs());
        }
        /// <summary>
        /// Handles keypresses passed to the listview.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // F2 starts label editing on the first selected item, and only when LabelEdit allows
            // it.
            if (e.KeyCode == Keys.F2)
            {
                if (this.HasSelection && this.LabelEdit)
                    FirstSelectedItem.BeginEdit();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete only raises ItemDeleted. Removing the items is left to the handler.
                if (HasSelection)
                {
                    OnItemDeleted();
                }
            }
            // The base call comes last, so KeyDown subscribers are notified after these keys are
            // handled.
            base.OnKeyDown(e);
        }
    }


    /// <summary>
    /// Implements a column sorter based upon string comparison.
    /// </summary>
    internal class ListViewStringComparer : IComparer
    {
        /// <summary>
        /// Sorts by the text of one subitem using string.CompareTo, which is culture-sensitive.
        /// Every item needs at least column + 1 subitems, otherwise SubItems[column] throws.
        /// </summary>
        private int column;
        private SortOrder order;
        /// <summary>
        /// Instantiates a new string comparer for column 0.
        /// </summary>
        public ListViewStringComparer()
        {
            column = 0;
        }
        /// <summary>
        /// Instantiates a new string comparer for the specified column.
        /// </summary>
        public ListViewStringComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }
        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            string valX = itemX.SubItems[column].Text;
            string valY = itemY.SubItems[column].Text;

            // Descending order swaps the operands instead of negating the result.
            if (order == SortOrder.Ascending)
                return valX.CompareTo(valY);
            else
                return valY.CompareTo(valX);
        }
    }

    /// <summary>
    /// Implements an integer comparison class
    /// </summary>
    internal class ListViewIntegerComparer : IComparer
    {
        /// <summary>
        /// Sorts by a subitem parsed as an int with the current culture. Every item needs at least
        /// column + 1 subitems.
        /// </summary>
        private int column;
        private SortOrder order;
        /// <summary>
        /// Instantiates a new integer comparer for the 0 column
        /// </summary>
        public ListViewIntegerComparer()
        {
            column = 0;
        }
        /// <summary>
        /// Instantiates a new integer comparer for the specified column and sort order
        /// </summary>
        public ListViewIntegerComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            string valX = itemX.SubItems[column].Text;
            string valY = itemY.SubItems[column].Text;

            int intX, intY;

            // Text that does not parse comes first in either order, and two such texts are equal.
            if (!int.TryParse(valX, out intX))
                return int.TryParse(valY, out intY) ? -1 : 0;
            if (!int.TryParse(valY, out intY))
                return 1;

            if (order == SortOrder.Ascending)
                return intX.CompareTo(intY);
            else
                return intY.CompareTo(intX);
        }
    }

    /// <summary>
    /// Implements a date comparer.
    /// </summary>
    internal class ListViewDateTimeComparer : IComparer
    {
        /// <summary>
        /// Subitem text is parsed as a DateTime with the current culture's formats, so the
        /// displayed dates must follow that culture.
        /// </summary>
        private int column;
        private SortOrder order;
        /// <summary>
        /// Instantiates a new DateTimeComparer for column 0.
        /// </summary>
        public ListViewDateTimeComparer()
        {
            column = 0;
        }
        /// <summary>
        /// Instantiates a new DateTimeComparer for the specified column.
        /// </summary>
        public ListViewDateTimeComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            string valX = itemX.SubItems[column].Text;
            string valY = itemY.SubItems[column].Text;

            DateTime dateX, dateY;

            // Text that does not parse comes first in either order, and two such texts are equal.
            if (!DateTime.TryParse(valX, out dateX))
                return DateTime.TryParse(valY, out dateY) ? -1 : 0;
            if (!DateTime.TryParse(valY, out dateY))
                return 1;

            if (order == SortOrder.Ascending)
                return dateX.CompareTo(dateY);
            else
                return dateY.CompareTo(dateX);
        }
    }

    /// <summary>
    /// Implements a comparer for doubles and floats.
    /// </summary>
    internal class ListViewDoubleComparer : IComparer
    {
        /// <summary>
        /// Text is parsed with the current culture. For example, "1,5" reads as one and a half only
        /// where the comma is the decimal separator.
        /// </summary>
        private int column;
        private SortOrder order;
        /// <summary>
        /// Instantiates a new DoubleComparer for column 0.
        /// </summary>
        public ListViewDoubleComparer()
        {
            column = 0;
        }
        /// <summary>
        /// Instantiates a new DoubleComparer for the specified column and sortorder.
        /// </summary>
        public ListViewDoubleComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            string valX = itemX.SubItems[column].Text;
            string valY = itemY.SubItems[column].Text;
            double doubleX, doubleY;

            // Text that does not parse comes first in either order, and two such texts are equal.
            if (!double.TryParse(valX, out doubleX))
                return double.TryParse(valY, out doubleY) ? -1 : 0;
            if (!double.TryParse(valY, out doubleY))
                return 1;

            if (order == SortOrder.Ascending)
                return doubleX.CompareTo(doubleY);
            else
                return doubleY.CompareTo(doubleX);
        }
    }
}
