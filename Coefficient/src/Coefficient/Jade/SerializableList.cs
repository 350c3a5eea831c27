using System;
using System.Collections.Generic;
using System.Reflection;

namespace Coefficient.Jade
{
    /// <summary>
    /// A template class for making a serializable list. This class can be tagged
    /// with an XML serializable attribute to supply list capabilities for the
    /// base serializable C# list implementation.
    /// </summary>
    /// <typeparam name="T">Type.</typeparam>
    [Serializable]
    public class SerializableList<T> : List<T>
    {
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        [System.Xml.Serialization.XmlIgnore]
        public string Filename
        {
            get { return memberFilename; }
            set { memberFilename = value; }
        }

        /// <summary>
        /// Save this object.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>true if succeeded; false if not.</returns>
        public bool Save(string path)
        {
            return Serialize.SerializeToXmlFile(path, this);
        }

        /// <summary>
        /// Save this object.
        /// </summary>
        /// <returns>true if succeeded; false if not.</returns>
        public bool Save()
        {
            // Uses the path remembered from Load or TryLoad. A list that was never loaded or named
            // saves with a null path.
            return Serialize.SerializeToXmlFile(memberFilename, this);
        }

        /// <summary>
        /// To XML serialized string.
        /// </summary>
        /// <returns></returns>
        public string SerializeToXmlString()
        {
            return Serialize.SerializeToXmlString(this);
        }

        /// <summary>
        /// Load the specified path.
        /// </summary>
        /// <typeparam name="L">Type.</typeparam>
        /// <param name="path">Path.</param>
        /// <returns>The list.</returns>
        public static L Load<L>(string path) where L : SerializableList<T>
        {
            var result = Serialize.DeserializeFromXmlFile<L>(path);
            if (result != null)
            {
                // The path is stored only on success, and then Save() writes back to the same
                // file.
                result.memberFilename = path;
            }

            return result;
        }

        /// <summary>
        /// Loads from XML string.
        /// </summary>
        /// <typeparam name="L">The type of the L.</typeparam>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static L LoadFromXmlString<L>(string data)
        {
            // No filename is stored, so Save() with no argument has no path for lists loaded this
            // way.
            var result = Serialize.DeserializeFromXmlString<L>(data);
            return result;
        }

        /// <summary>
        /// Try to load the specified path.
        /// </summary>
        /// <typeparam name="L">Type.</typeparam>
        /// <param name="path">Path.</param>
        /// <returns>The list.</returns>
        public static L TryLoad<L>(string path) where L : SerializableList<T>, new()
        {
            // A failed load, one that returns null, gives an empty list. The filename is still
            // set, so a later Save() creates the file.
            var result = Serialize.DeserializeFromXmlFile<L>(path);
            if (result == null)
            {
                result = new L();
            }

            result.memberFilename = path;
            return result;
        }

        /// <summary>
        /// Loads from embedded resource.
        /// </summary>
        /// <typeparam name="L"></typeparam>
        /// <param name="type">The type.</param>
        /// <param name="namespacePath">The namespace path.</param>
        /// <returns></returns>
        public static L LoadFromEmbeddedResource<L>(Type type, string namespacePath)
        {
            return Serialize.DeserializeFromResource<L>(type.Module.Assembly, namespacePath);
        }

        /// <summary>
        /// The member filename.
        /// </summary>
        private string memberFilename;
    }
}
