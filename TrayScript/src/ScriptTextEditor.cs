/*
 * Edits a script string in a text box and offers toolbar shortcuts for building it. On load the
 * box is filled from EditorValue and the user-token menu is built from the scripts file's tokens.
 * Every edit then writes the text back to EditorValue. Token, template and file-picker clicks
 * insert their text at the caret. The run button executes the current text as a temporary script.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Coefficient.Diamond;

namespace TrayScript
{
    partial class ScriptTextEditor : FieldEditor
    {
        #region Fields  //######################################################

        bool init = false;

        #endregion //===============================================================
        #region Construction  //#################################################

        public ScriptTextEditor()
        {
            InitializeComponent();
        }

        #endregion //===============================================================
        #region Event Handlers  //###############################################

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            init = true;

            // Assigning Text raises TextChanged when the text differs, which writes this same text
            // back into EditorValue.
            scriptText.Text = EditorValue as string;

            // set up the user tokens menu items
            foreach (Token token in Program.ScriptsFile.Tokens)
            {
                ToolStripMenuItem tokenItem = new ToolStripMenuItem();
                tokenItem.Text = token.Name;
                // The tag wraps the name in double braces, so a token named "backup" inserts
                // "{{backup}}", the same form the system token tags use.
                tokenItem.Tag = "{{" + token.Name + "}}";
                tokenItem.Click += new EventHandler(insertTag_Click);
                userTokens.DropDownItems.Add(tokenItem);
            }

            init = false;
        }

        private void scriptText_TextChanged(object sender, EventArgs e)
        {
            EditorValue = scriptText.Text;
        }

        private void insertTag_Click(object sender, EventArgs e)
        {
            String tagText = (sender as ToolStripMenuItem).Tag as string;
            // Assigning SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected.
            scriptText.SelectedText = tagText;
        }

        private void insertPickedFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            String fileName = openFileDialog.FileName;

            // A path with spaces is quoted so it stays one argument. For example, C:\My
            // Files\a.txt becomes "C:\My Files\a.txt".
            if (fileName.Contains(" "))
            {
                scriptText.SelectedText = "\"" + fileName + "\"";
            }
            else
            {
                scriptText.SelectedText = fileName;
            }
        }

        private void runScript_Click(object sender, EventArgs e)
        {
            // The unsaved editor text runs as a script item named "Debug", with its console shown
            // and left open.
            ScriptItem scriptItem = new ScriptItem();
            scriptItem.LeaveConsoleWindowOpen = true;
            scriptItem.ReportEachLine = true;
            scriptItem.Name = "Debug";
            scriptItem.Script = scriptText.Text;
            scriptItem.SupressConsoleWindow = false;
            
            scriptItem.Execute();
        }

        #endregion //===============================================================
    }
}
