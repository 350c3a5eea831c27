/*
 * Edits an IconType field as a drop-down of images, one entry per enum member, using the startup
 * form's category image list. OnLoad fills the list and selects the current value. Later user
 * choices are written back to EditorValue by parsing the item's text into the enum.
 */
using Coefficient.Diamond;
using Coefficient.Onyx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TrayScript
{
    internal class CategoryListEditor : FieldEditor
    {
        #region Constructor

        public CategoryListEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region Overriden Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Setting SelectedItem below raises SelectedIndexChanged, so the flag keeps loading
            // from writing the value straight back to EditorValue.
            init = true;

            imageBox.ImageList = Forms.StartupForm.categoryImages;

            foreach (string name in Enum.GetNames(typeof(IconType)))
            {
                IconType value = (IconType)Enum.Parse(typeof(IconType), name);

                ImageComboBoxItem item = new ImageComboBoxItem();

                // The enum's numeric value is the image index, so the image list must follow
                // IconType's order; for example, a member with value 2 shows image 2.
                item.ImageIndex = (int)value;
                item.Text = name;

                imageBox.Items.Add(item);

                // Unboxes EditorValue, so it must hold an IconType.
                if (value == (IconType)EditorValue)
                {
                    imageBox.SelectedItem = item;
                }
            }

            init = false;
        }

        #endregion

        #region Control Event Handlers

        private void imageBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init)
                return;

            // The item text is the enum name, so Enum.Parse recovers the value; renaming item text
            // would break this.
            string name = ((ImageComboBoxItem)imageBox.SelectedItem).Text;
            IconType type = (IconType)Enum.Parse(typeof(IconType), name);

            EditorValue = type;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imageBox = new ImageComboBox();
            this.SuspendLayout();
            // 
            // imageBox
            // 
            this.imageBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.imageBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.imageBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.imageBox.FormattingEnabled = true;
            this.imageBox.Location = new Point(0, 0);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new Size(396, 21);
            this.imageBox.TabIndex = 0;
            this.imageBox.SelectedIndexChanged += new EventHandler(this.imageBox_SelectedIndexChanged);
            // 
            // CategoryListEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.imageBox);
            this.Name = "CategoryListEditor";
            this.Size = new Size(396, 21);
            this.ResumeLayout(false);
        }

        private IContainer components;
        private ImageComboBox imageBox;

        #endregion

        #region Member Variables

        private bool init;

        #endregion
    }
}
