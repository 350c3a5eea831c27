/*
 * Keeps a most-recent-first list of file paths, mirrors it into the drop-down of a
 * ToolStripMenuItem, and persists it to a file under a product folder in application data.
 * AddRecentItem, RemoveRecentItem and ClearAll each edit the list, rebuild the menu through
 * PushToToolMenu and call AutoSave, while Capacity trims the tail. Clicking a menu entry checks
 * the file with Paths.CheckFile. An accessible file moves to the front and raises OpenRecentFile;
 * an inaccessible one prompts for removal and raises InvalidRecentFile. Assigning AttachedForm at
 * run time wires the form's Load and FormClosed events to load and save the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using Coefficient.Jade;
using System.ComponentModel.Design;

namespace Coefficient.Onyx
{
    /// <summary>
    /// Implements IEnumerable&lt;string&gt; over Items, so callers can loop over the paths without
    /// access to the protected list.
    /// </summary>
    public class RecentFilesList : Component, IEnumerable<string>
    {
        public RecentFilesList()
        {
            InitializeComponent();

            ReCreateList();
        }

        public RecentFilesList(IContainer container)
        {
            // Adding the component to the container lets the container dispose it along with the
            // other components it holds.
            container.Add(this);

            InitializeComponent();

            // Both constructors start from an empty list, so Items is non-null before any load.
            ReCreateList();
        }

        #region Open Recent File Event
        public delegate void OpenRecentFileEventHandler(object sender,
            RecentFilesListOpenRecentFileEventArgs e);
        /// <summary>
        /// Occurs when the user clicks a recent item that should be opened.
        /// </summary>
        public event OpenRecentFileEventHandler OpenRecentFile;
        protected void OnOpenRecentFile(string recentFilePath)
        {
            // Kick the event if the user has wired it.
            if (OpenRecentFile != null)
                OpenRecentFile(this, new RecentFilesListOpenRecentFileEventArgs(recentFilePath));
        }
        #endregion

        #region Open Invalid Recent File Event
        public delegate void InvalidRecentFileEventHandler(object sender,
            RecentFilesListInvalidRecentFileEventArgs e);
        /// <summary>
        /// Occurs when the user clicks an item and this component is set to automatically
        /// handle invalid recent file removal.
        /// </summary>
        public event InvalidRecentFileEventHandler InvalidRecentFile;
        protected void OnInvalidRecentFile(string recentFilePath)
        {
            // Kick the event if the user has wired it.
            if (InvalidRecentFile != null)
                InvalidRecentFile(this, new RecentFilesListInvalidRecentFileEventArgs(recentFilePath));
        }
        #endregion

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Ordered with the most recently used path at index 0. The field is replaced whole by
        /// ReCreateList and by LoadFromApplicationSettings, so a reference to it held across those
        /// calls goes stale.
        /// </summary>
        private SerializableList<String> memberItems;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected SerializableList<String> Items { get { return memberItems; } }

        private int memberCapacity = 5;
        /// <summary>
        /// Gets or sets the number of items to maintain in the recent files list.
        /// </summary>
        [Description("Gets or sets the capacity of the recently used list")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(5)]
        public int Capacity
        {
            get { return memberCapacity; }
            set
            {
                // Setting a smaller Capacity trims the list at once; zero or a negative value
                // empties it.
                memberCapacity = value;
                ValidateCapacity();
            }
        }

        private string memberProductFolder = null;
        /// <summary>
        /// Gets or sets the product folder to save the recent items to.
        /// </summary>
        [Description("Gets or sets the product folder to perform save operations to")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string ProductFolder
        {
            get { return memberProductFolder; }
            set { memberProductFolder = value; }
        }

        private string memberSaveFileName = null;
        /// <summary>
        /// Gets or sets the name of the file to save the recent list to.
        /// </summary>
        [Description("Gets or sets the name of the same file in the ProductFolder to save the recent files to")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string SaveFileName
        {
            get { return memberSaveFileName; }
            set { memberSaveFileName = value; }
        }

        /// <summary>
        /// Read only in the form's Load and FormClosed handlers, so it takes effect only once
        /// AttachedForm has been set at run time.
        /// </summary>
        private bool memberAutoLoadSaveApplicationSettings = false;
        /// <summary>
        /// Determines whether to automatically load and save the component's
        /// contents to the users application settings area based on the ProductFolder
        /// and SaveFileName.
        /// </summary>
        [Description("Gets or sets a value which indicates whether this component automatically saves it's settings to the application settings folder as XML")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool AutoLoadSaveApplicationSettings
        {
            get { return memberAutoLoadSaveApplicationSettings; }
            set { memberAutoLoadSaveApplicationSettings = value; }
        }

        private bool memberAutoHandleInvalidItems = true;
        /// <summary>
        /// Determines whether recent items are automatically removed when clicked but yet unavailable.
        /// </summary>
        [Description("Gets or sets whether or not the component automatically handles unavailable recent items when clicked by the user in the menu. If true the user will be prompted (in English) to remove them.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool AutoHandleInvalidItems
        {
            get { return memberAutoHandleInvalidItems; }
            set { memberAutoHandleInvalidItems = value; }
        }

        private bool memberAutoSaveOnModify = true;
        /// <summary>
        /// Gets or sets whether or not the recent items are automatically saved whenever the list changes.
        /// </summary>
        [Description("Gets or sets whether or not the component should automatically save recent files to disk using the settings expressed in the properties, whenever the list changes.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool AutoSaveOnModify
        {
            get { return memberAutoSaveOnModify; }
            set { memberAutoSaveOnModify = value; }
        }

        private ToolStripMenuItem memberToolStripMenuItem = null;
        /// <summary>
        /// Gets or sets the ToolStripMenuItem where the items should be stored/put.
        /// </summary>
        [Description("Gets or sets the tool strip menu item which the recent file list is pushed to.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(null)]
        public ToolStripMenuItem ToolStripMenuItem
        {
            get { return memberToolStripMenuItem; }
            // Assigning the menu item does not rebuild its drop-down; entries appear on the next
            // add, remove, clear, load or ShowFullPath change.
            set { memberToolStripMenuItem = value; }
        }

        private bool memberShowFileTypeIcons = true;
        /// <summary>
        /// Gets or sets whether or not to show the file type icons
        /// which requires a lot of resources.
        /// </summary>
        [Description("Gets or sets whether or not to display the shell icons next to the file type for each of the recent file types (requires additional resources).")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowFileTypeIcons
        {
            get { return memberShowFileTypeIcons; }
            set { memberShowFileTypeIcons = value; }
        }

        private bool memberShowFullPath = true;
        /// <summary>
        /// Gets or sets whether or not the recent list items show the full path
        /// or just the file name within the ToolStripMenuItem.
        /// </summary>
        [Description("Gets or sets whether or not to show the full path in the recent menu item or just the file name.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowFullPath
        {
            get { return memberShowFullPath; }
            set
            {
                memberShowFullPath = value;
                // Rebuilding straight away relabels the existing entries with either full paths or
                // bare file names.
                PushToToolMenu();
            }
        }

        /// <summary>
        /// Backing field for AttachedForm; at run time it holds the form whose Load and FormClosed
        /// events this component listens to.
        /// </summary>
        private Form hostingForm = null;
        [Browsable(false)]
        public Form AttachedForm
        {
            get
            {
                // In the designer, the form is found lazily as the designer host's root component,
                // when a host is available.
                if (hostingForm == null && DesignMode)
                {
                    IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (host != null)
                        hostingForm = host.RootComponent as Form;
                }
                return hostingForm;
            }
            set
            {
                if (DesignMode == false)
                {
                    // At run time a form may be attached only once; assigning a different form
                    // afterwards throws InvalidOperationException.
                    if (hostingForm != null && hostingForm != value)
                        throw new InvalidOperationException("Can't set HostingForm at run time.");
                    else if (value != null)
                    {
                        // At run-time, the object calling us is the form that we're
                        // associated to

                        hostingForm = value;
                        hostingForm.FormClosed += new FormClosedEventHandler(hostingForm_FormClosed);
                        hostingForm.Load += new EventHandler(hostingForm_Load);
                    }
                }
                else
                {
                    // At design time the value is only stored, with no event wiring.
                    hostingForm = value;
                }
            }
        }

        void hostingForm_Load(object sender, EventArgs e)
        {
            // These conditions are checked when the form loads, not when it is attached, so the
            // settings can still change after AttachedForm is set; any exception from loading is
            // swallowed.
            if (AutoLoadSaveApplicationSettings &&
                    ProductFolder.Available() &&
                    SaveFileName.Available())
            {
                try
                {
                    LoadFromApplicationSettings();
                }
                catch { }
            }
        }
        void hostingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (AutoLoadSaveApplicationSettings && 
                    ProductFolder.Available() && 
                    SaveFileName.Available())
            {
                try
                {
                    // Saves on close with errors swallowed, so a failed write does not surface as
                    // an exception from the close.
                    SaveToApplicationSettings();
                }
                catch { }
            }
        }

        private void PushToToolMenu()
        {
            if (ToolStripMenuItem != null)
            {
                // Handlers are detached from the old entries before Clear, so the discarded items
                // no longer reference this component through their Click event.
                RemoveMenuHandlers();
                ToolStripMenuItem.DropDownItems.Clear();

                // Entries are numbered from 1, and numbers below 10 get an ampersand that gives
                // them an access key: the third path shows as "&3. name", the tenth as "10. name".
                int i = 1;
                foreach (string recentFile in Items)
                {
                    string fileName = recentFile;
                    // With ShowFullPath off, only the label changes, through Path.GetFileName:
                    // "C:\docs\a.txt" shows as "a.txt".
                    if (ShowFullPath == false)
                        fileName = Path.GetFileName(fileName);

                    ToolStripMenuItem item = new ToolStripMenuItem(
                        String.Format("{0}{1}. {2}", (i < 10) ? "&" : "", i, fileName));

                    item.Click += new EventHandler(menuItem_Click);
                    // The tag always holds the full path, even when the label shows only the file
                    // name, and the click handler reads it back.
                    item.Tag = recentFile;

                    ToolStripMenuItem.DropDownItems.Add(item);
                    i++;
                }
            }
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            if (sender.Available())
            {
                // GetTag() reads the clicked item's tag; anything that is not a string becomes
                // null through the as cast.
                var recentFile = sender.GetTag() as string;

                if (recentFile.Available())
                {
                    var checkResult = Paths.CheckFile(recentFile);

                    if (AutoHandleInvalidItems)
                    {
                        // ReadOnly counts as openable alongside OK; every other CheckFile result
                        // is treated as an inaccessible file.
                        if (checkResult == CheckFileResult.ReadOnly ||
                            checkResult == CheckFileResult.OK)
                        {
                            // Re-adding moves the path to the front, and saves the list, before
                            // subscribers open the file.
                            AddRecentItem(recentFile);
                            OnOpenRecentFile(recentFile);
                        }
                        else
                        {
                            // The {0} and {1} placeholders in the text line up with the path and
                            // Environment.NewLine passed after it. Choosing No keeps the entry,
                            // and InvalidRecentFile is raised either way.
                            if (MessageBoxes.AskYesNoQuestion("Invalid Recent File",
                                "The selected recent file:{1}{1}'{0}'{1}{1}could not be accessed at this time. Would you like to remove it from the list?",
                                recentFile, Environment.NewLine))
                            {
                                RemoveRecentItem(recentFile);
                            }

                            OnInvalidRecentFile(recentFile);
                        }
                    }
                    else
                    {
                        // With automatic handling off, the check result is not consulted: the path
                        // is moved to the front and OpenRecentFile is raised whatever the file's
                        // state.
                        AddRecentItem(recentFile);
                        OnOpenRecentFile(recentFile);
                    }
                }
            }
        }

        private void RemoveMenuHandlers()
        {
            if (ToolStripMenuItem.Unavailable())
                return;

            foreach (object o in ToolStripMenuItem.DropDownItems)
            {
                if (o is ToolStripMenuItem)
                {
                    try
                    {
                        (o as ToolStripMenuItem).Click -= new EventHandler(menuItem_Click);
                    }
                    catch { }
                }
            }
        }

        private void ValidateCapacity()
        {
            // Zero or a negative capacity means no list at all: a fresh empty list replaces the
            // current one.
            if (Capacity <= 0)
            {
                ReCreateList();
            }
            else
            {
                if (Items.Count > Capacity)
                    Items.RemoveRange(Capacity, Items.Count - Capacity);
            }
        }

        private void ReCreateList()
        {
            memberItems = new SerializableList<string>();
        }

        /// <summary>
        /// Adds this specified file to the recent files list.
        /// </summary>
        /// <param name="recentFile">The recent file to add</param>
        public void AddRecentItem(string recentFile)
        {
            // Removing any earlier copy first, compared case-insensitively, keeps each path only
            // once: adding "C:\A.txt" when "c:\a.txt" sits at index 3 leaves just the new entry,
            // at index 0.
            Items.RemoveAll(s => s.Equals(recentFile, StringComparison.InvariantCultureIgnoreCase));
            Items.Insert(0, recentFile);
            // Trimming after the insert means that when the list is full, the oldest entry at the
            // end is the one dropped.
            ValidateCapacity();
            PushToToolMenu();

            AutoSave();
        }

        /// <summary>
        /// Removes the specified recent file if it exists.
        /// </summary>
        /// <param name="recentFile">Recently used file path</param>
        /// <returns>Number of items removed</returns>
        public int RemoveRecentItem(string recentFile)
        {
            // Matches case-insensitively, like AddRecentItem; the menu is rebuilt and a save
            // attempted even when nothing matched and 0 is returned.
            int removed = Items.RemoveAll(s => s.Equals(recentFile, StringComparison.InvariantCultureIgnoreCase));
            PushToToolMenu();
            AutoSave();
            return removed;
        }

        private void AutoSave()
        {
            if (AutoSaveOnModify)
            {
                // Save the recent items back to the application's folder 
                // in the user's application data folder.
                if (ProductFolder.Available() && SaveFileName.Available())
                {
                    // Save failures are swallowed, so editing the list never throws from here.
                    try
                    {
                        SaveToApplicationSettings();
                    }
                    catch { }
                }
            }
        }

        public void AutoLoad()
        {
            // Loading is gated by AutoSaveOnModify, not by AutoLoadSaveApplicationSettings, and
            // any exception is swallowed.
            if (AutoSaveOnModify)
            {
                if (ProductFolder.Available() && SaveFileName.Available())
                {
                    try
                    {
                        LoadFromApplicationSettings();
                    }
                    catch { }
                }
            }
        }

        public void ClearAll()
        {
            // Empties the list, clears the menu's entries and saves the now empty list when
            // AutoSave's conditions hold.
            Items.Clear();
            PushToToolMenu();
            AutoSave();
        }

        public void LoadFromApplicationSettings()
        {
            LoadFromApplicationSettings(ProductFolder, SaveFileName);
        }
        public void LoadFromApplicationSettings(string productFolder, string fileName)
        {
            // When either name fails the Unavailable() check, the current list is kept and nothing
            // is read.
            if (productFolder.Unavailable() || fileName.Unavailable())
                return;

            // The file lives in the folder path returned by Paths.EnsureAppDataPath for the
            // product folder, joined with fileName.
            string appSettingsPath = Paths.EnsureAppDataPath(productFolder);

            // Recent file full path and file name
            string recentFileTextPath = System.IO.Path.Combine(appSettingsPath, fileName);

            // The loaded list replaces the current one outright, and the capacity trim and menu
            // rebuild that follow bring it in line with Capacity; no save is triggered.
            memberItems = SerializableList<String>.TryLoad<SerializableList<String>>(recentFileTextPath);

            ValidateCapacity();
            PushToToolMenu();
        }

        public void SaveToApplicationSettings()
        {
            SaveToApplicationSettings(ProductFolder, SaveFileName);
        }
        public void SaveToApplicationSettings(string productFolder, string fileName)
        {
            // This overload makes no check on the names, so callers such as AutoSave and
            // hostingForm_FormClosed test them first.
            string appSettingsPath = Paths.EnsureAppDataPath(productFolder);

            // Recent file full path and file name
            string recentFileTextPath = System.IO.Path.Combine(appSettingsPath, fileName);

            memberItems.Save(recentFileTextPath);
        }

        /// <summary>
        /// Yields the paths in list order, most recent first.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            foreach (var item in Items)
                yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the same sequence.
            foreach (var item in Items)
                yield return item;
        }
    }
}
