/*
 * The persisted root of the app's data: categories, tokens and a first-run flag. Load builds the
 * path to Scripts.xml in the "TrayScript" app-data folder and hands it to the base class's
 * TryLoad.
 */
using Coefficient.Jade;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TrayScript
{
    [Serializable]
    public class ScriptsFile : SerializableObject
    {
        #region Properties

        public List<Category> Categories
        {
            get { return memberCategories; }
            set { memberCategories = value; }
        }
        List<Category> memberCategories = new List<Category>();

        public List<Token> Tokens
        {
            get { return memberTokens; }
            set { memberTokens = value; }
        }
        List<Token> memberTokens = new List<Token>();

        public bool FirstRun
        {
            get { return memberFirstRun; }
            set { memberFirstRun = value; }
        }
        /// <summary>
        /// A newly built instance starts with the flag set.
        /// </summary>
        bool memberFirstRun = true;

        #endregion

        #region Static Methods

        public static ScriptsFile Load()
        {
            var path = Paths.EnsureAppDataPath("TrayScript");
            // The file name is fixed, so every run reads the same Scripts.xml in that folder.
            var fileName = System.IO.Path.Combine(path, "Scripts.xml");

            return TryLoad<ScriptsFile>(fileName);
        }

        #endregion
    }
}
