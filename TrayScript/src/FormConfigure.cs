/*
 * Configuration window for the tray scripts, with two editor panes. The left pane edits the
 * categories in Program.ScriptsFile, and the right pane edits the script items of whichever
 * category is selected. Editing a category refreshes its list icon from the category's Icon value.
 * OK saves the scripts file and then closes the form; the other buttons hand off to Forms helpers
 * or open the app data folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Coefficient.Diamond;
using Coefficient.Jade;
using Coefficient.Onyx;

namespace TrayScript
{
  public class FormConfigure : Form
  {
    private IContainer components;
    private Coefficient.Onyx.Header header1;
    private Footer footer1;
    private SplitContainer splitContainer1;
    private ObjectCollectionEditorControl categories;
    private ObjectCollectionEditorControl scriptItems;
    /// <summary>
    /// Attached to this form in InitializeComponent; it uses the TrayScript product folder and the
    /// ConfigurationForm.xml file name.
    /// </summary>
    private FormPersist formPersist;
    private Button about;
    private Button checkForUpdate;
    private Button backup;
    private Button tokens;
    private Button showHelp;

    public FormConfigure()
    {
      InitializeComponent();
      Icon = Program.ApplicationIcon;
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FormConfigure));
      splitContainer1 = new SplitContainer();
      categories = new ObjectCollectionEditorControl();
      scriptItems = new ObjectCollectionEditorControl();
      tokens = new Button();
      backup = new Button();
      checkForUpdate = new Button();
      about = new Button();
      showHelp = new Button();
      footer1 = new Footer();
      header1 = new Coefficient.Onyx.Header();
      formPersist = new FormPersist(components);
      ((ISupportInitialize)splitContainer1).BeginInit();
      splitContainer1.Panel1.SuspendLayout();
      splitContainer1.Panel2.SuspendLayout();
      splitContainer1.SuspendLayout();
      SuspendLayout();
      //
      // splitContainer1
      //
      splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      splitContainer1.FixedPanel = FixedPanel.Panel1;
      splitContainer1.Location = new Point(12, 78);
      splitContainer1.Name = "splitContainer1";
      splitContainer1.Panel1.Controls.Add(categories);
      splitContainer1.Panel2.Controls.Add(scriptItems);
      splitContainer1.Size = new Size(673, 305);
      splitContainer1.SplitterDistance = 240;
      splitContainer1.TabIndex = 2;
      //
      // categories
      //
      categories.ButtonAddImage = (Image)resources.GetObject("categories.ButtonAddImage");
      categories.ButtonDeleteImage = (Image)resources.GetObject("categories.ButtonDeleteImage");
      categories.ButtonEditImage = (Image)resources.GetObject("categories.ButtonEditImage");
      categories.ColumnSorting = ColumnSortingOptions.SortBySortDataType;
      categories.Dock = DockStyle.Fill;
      categories.Location = new Point(0, 0);
      categories.Name = "categories";
      categories.ProductFolder = "TrayScript";
      categories.ProductXmlFile = "CategoriesList.xml";
      categories.Size = new Size(240, 305);
      categories.TabIndex = 0;
      categories.SelectionChanged += new SelectionChangedEventHandler(categories_SelectionChanged);
      categories.ObjectUpdated += new ObjectUpdatedEventHandler(categories_ObjectUpdated);
      //
      // scriptItems
      //
      scriptItems.ButtonAddImage = (Image)resources.GetObject("scriptItems.ButtonAddImage");
      scriptItems.ButtonDeleteImage = (Image)resources.GetObject("scriptItems.ButtonDeleteImage");
      scriptItems.ColumnSorting = ColumnSortingOptions.SortBySortDataType;
      scriptItems.Dock = DockStyle.Fill;
      scriptItems.Location = new Point(0, 0);
      scriptItems.Name = "scriptItems";
      scriptItems.ProductFolder = "TrayScript";
      scriptItems.ProductXmlFile = "ScriptItemList.xml";
      scriptItems.Size = new Size(429, 305);
      scriptItems.TabIndex = 1;
      //
      // tokens
      //
      tokens.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      tokens.Image = (Image)resources.GetObject("tokens.Image");
      tokens.ImageAlign = ContentAlignment.MiddleRight;
      tokens.Location = new Point(11, 391);
      tokens.Name = "tokens";
      tokens.Size = new Size(130, 24);
      tokens.TabIndex = 3;
      tokens.Text = "Edit Tokens";
      tokens.TextImageRelation = TextImageRelation.ImageBeforeText;
      tokens.UseVisualStyleBackColor = true;
      tokens.Click += new EventHandler(tokens_Click);
      //
      // backup
      //
      backup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      backup.Image = (Image)resources.GetObject("backup.Image");
      backup.ImageAlign = ContentAlignment.MiddleRight;
      backup.Location = new Point(147, 391);
      backup.Name = "backup";
      backup.Size = new Size(130, 24);
      backup.TabIndex = 4;
      backup.Text = "Backup Config";
      backup.TextImageRelation = TextImageRelation.ImageBeforeText;
      backup.UseVisualStyleBackColor = true;
      backup.Click += new EventHandler(backup_Click);
      //
      // checkForUpdate
      //
      checkForUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      checkForUpdate.Image = (Image)resources.GetObject("checkForUpdate.Image");
      checkForUpdate.ImageAlign = ContentAlignment.MiddleRight;
      checkForUpdate.Location = new Point(283, 391);
      checkForUpdate.Name = "checkForUpdate";
      checkForUpdate.Size = new Size(130, 24);
      checkForUpdate.TabIndex = 5;
      checkForUpdate.Text = "Check for Update";
      checkForUpdate.TextImageRelation = TextImageRelation.ImageBeforeText;
      checkForUpdate.UseVisualStyleBackColor = true;
      checkForUpdate.Click += new EventHandler(checkForUpdate_Click);
      //
      // about
      //
      about.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      about.Image = (Image)resources.GetObject("about.Image");
      about.ImageAlign = ContentAlignment.MiddleRight;
      about.Location = new Point(555, 391);
      about.Name = "about";
      about.Size = new Size(130, 24);
      about.TabIndex = 6;
      about.Text = "About TrayScript";
      about.TextImageRelation = TextImageRelation.ImageBeforeText;
      about.UseVisualStyleBackColor = true;
      about.Click += new EventHandler(about_Click);
      //
      // showHelp
      //
      showHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      showHelp.Image = (Image)resources.GetObject("showHelp.Image");
      showHelp.ImageAlign = ContentAlignment.MiddleRight;
      showHelp.Location = new Point(419, 391);
      showHelp.Name = "showHelp";
      showHelp.Size = new Size(130, 24);
      showHelp.TabIndex = 7;
      showHelp.Text = "Show Help File";
      showHelp.TextImageRelation = TextImageRelation.ImageBeforeText;
      showHelp.UseVisualStyleBackColor = true;
      showHelp.Click += new EventHandler(showHelp_Click);
      //
      // footer1
      //
      footer1.Angle = 0f;
      footer1.BackgroundImagePadding = new Point(6, 6);
      footer1.BackgroundImageStyle = Coefficient.Diamond.GradientPanel.ImageStyle.PositionBottomRight;
      footer1.BorderStyle = Coefficient.Diamond.BorderedPanel.BorderedPanelBorderStyle.None;
      footer1.Dock = DockStyle.Bottom;
      footer1.EndColor = SystemColors.Control;
      footer1.Location = new Point(0, 425);
      footer1.Name = "footer1";
      footer1.PixelBorderColor = SystemColors.Control;
      footer1.ShowCancelButton = false;
      footer1.Size = new Size(697, 34);
      footer1.StartColor = SystemColors.Control;
      footer1.TabIndex = 1;
      footer1.Text = "footer1";
      footer1.OkClicked += new EventHandler(footer1_OkClicked);
      //
      // header1
      //
      header1.Description = resources.GetString("header1.Description");
      header1.Dock = DockStyle.Top;
      header1.Image = (Image)resources.GetObject("header1.Image");
      header1.Location = new Point(0, 0);
      header1.Name = "header1";
      header1.Size = new Size(697, 66);
      header1.TabIndex = 0;
      header1.Title = "Configure Tray Script";
      //
      // formPersist
      //
      formPersist.AttachedForm = this;
      formPersist.AutoLoadSaveApplicationSettings = true;
      formPersist.ProductFolder = "TrayScript";
      formPersist.SaveFileName = "ConfigurationForm.xml";
      //
      // FormConfigure
      //
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(697, 459);
      Controls.Add(showHelp);
      Controls.Add(about);
      Controls.Add(checkForUpdate);
      Controls.Add(backup);
      Controls.Add(tokens);
      Controls.Add(splitContainer1);
      Controls.Add(footer1);
      Controls.Add(header1);
      MinimumSize = new Size(713, 286);
      Name = "FormConfigure";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Configure Tray Script";
      Load += new EventHandler(FormConfigure_Load);
      splitContainer1.Panel1.ResumeLayout(false);
      splitContainer1.Panel2.ResumeLayout(false);
      ((ISupportInitialize)splitContainer1).EndInit();
      splitContainer1.ResumeLayout(false);
      ResumeLayout(false);
    }

    // --------- Private Events -------
    private void FormConfigure_Load(object sender, EventArgs e)
    {
      // ImageIndex values set in categories_ObjectUpdated index into this image list.
      categories.CustomImageList = Forms.StartupForm.categoryImages;
      categories.SelectedCollection = Program.ScriptsFile.Categories;
      AcceptButton = null; // prevent OK from being the default button
    }

    private void footer1_OkClicked(object sender, EventArgs e)
    {
      // Only this handler saves, so closing the window any other way leaves edits unsaved.
      Program.ScriptsFile.Save();
      Close();
    }

    private void categories_SelectionChanged(object sender, ObjectCollectionEditorControlSelectionChangedEventArgs e)
    {
      // Clearing the right pane stops it from showing the items of a category that is no longer
      // selected.
      if(e.Items.Count == 0) // nothing selected
      {
        scriptItems.SelectedCollection = null;
        return;
      }
      // Only the first selected item counts; its Tag holds the Category whose ScriptItems the
      // right pane edits.
      Category category = e.Items[0].Tag as Category;
      scriptItems.SelectedCollection = category.ScriptItems;
    }

    private void categories_ObjectUpdated(object sender, ObjectCollectionEditorControlObjectUpdatedEventArgs e)
    {
      Category category = e.EditedObject as Category;
      // The Icon enum value is used directly as an index into the category image list. Its numeric
      // values must therefore line up with the image positions in that list.
      e.ListViewItem.ImageIndex = (int)category.Icon;
    }

    private void tokens_Click(object sender, EventArgs e)
    {
      Forms.ShowTokensForm();
    }

    private void backup_Click(object sender, EventArgs e)
    {
      string path = Paths.EnsureAppDataPath("TrayScript");
      // Starting a process on a directory path opens that folder in the shell, so the user can
      // copy the config files.
      Process.Start(path);
    }

    private void checkForUpdate_Click(object sender, EventArgs e)
    {
      Forms.CheckForUpdate();
    }

    private void about_Click(object sender, EventArgs e)
    {
      Forms.ShowAbout();
    }

    private void showHelp_Click(object sender, EventArgs e)
    {
      Forms.ShowHelp();
    }
  }
}
