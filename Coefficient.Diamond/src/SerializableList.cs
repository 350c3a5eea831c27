using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace Coefficient.Diamond
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SerializableList<T> : List<T>
    {
        #region Members
        string memberFilename; 
        #endregion

        #region Properties
        [XmlIgnore]
        public string Filename
        {
            get { return memberFilename; }
            set { memberFilename = value; }
        } 
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Serializes with the argument's runtime type into a UTF-16 string writer. Any failure,
        /// including a null argument, shows a warning message box and returns null.
        /// </summary>
        public static string SerializeToXmlString(object toSerialize)
        {
            try
            {
                StringWriter sw = new StringWriter();
                XmlSerializer serializer = new XmlSerializer(toSerialize.GetType());
                serializer.Serialize(sw, toSerialize);
                return sw.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + e.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return null;
        }

        public static OutType DeserializeFromXmlString<OutType>(string xmlString)
        {
            try
            {
                // The serializer is built for the requested type, not for the type found in the
                // text.
                XmlSerializer serializer = new XmlSerializer(typeof(OutType));
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are rejected and no external resolver is used, so input containing a DTD
                // fails.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlString), settings))
                    return (OutType)serializer.Deserialize(reader);
            }
            catch (Exception)
            {
            }

            // Any failure is swallowed and returns default(OutType), which is null for reference
            // types, so callers see no error details.
            return default(OutType);
        }
        #endregion

        #region Public Methods
        public string SerializeToXmlString()
        {
            // Serializes this instance under its runtime type, so a derived list is written as
            // that type.
            return SerializableList<T>.SerializeToXmlString(this);
        }

        public static L LoadFromXmlString<L>(string data)
        {
            // Forwards to DeserializeFromXmlString and has the same silent default on failure.
            return DeserializeFromXmlString<L>(data);
        } 
        #endregion
    }
}
