using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Coefficient.Jade
{
    /// <summary>
    /// Summary description for XmlTransformer.
    /// </summary>
    public static class XmlTransformer
    {
        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="serializableObject">The serializable object.</param>
        /// <param name="comment">The comment.</param>
        public static void SaveObject(Stream stream, IXmlDocumentSerializable serializableObject, string comment)
        {
            // Builds the whole document in memory and writes it only at the end, so a failure in
            // WriteXml leaves the stream untouched. The root element takes the runtime type's
            // short name, so renaming the class changes the root tag of every saved file.
            var document = new XmlDocument();
            // The declaration is added as a plain processing instruction with no encoding
            // attribute; the bytes written still follow the encoding of the target stream.
            document.AppendChild(document.CreateProcessingInstruction("xml", "version='1.0'"));
            // A null comment writes no comment node; an empty string still writes an empty
            // comment.
            if (comment != null)
            {
                document.AppendChild(document.CreateComment(comment));
            }

            var rootNode = (XmlElement)document.AppendChild(document.CreateElement(serializableObject.GetType().Name));
            serializableObject.WriteXml(rootNode);
            document.Save(stream);
        }

        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="serializableObject">The serializable object.</param>
        /// <param name="comment">The comment.</param>
        public static void SaveObject(string path, IXmlDocumentSerializable serializableObject, string comment)
        {
            // UTF-8 without a byte order mark, and invalid characters are replaced rather than
            // thrown.
            var encoder = new UTF8Encoding(false, false);
            // The writer here only opens the file; the document goes straight to its BaseStream,
            // so the writer's own encoding settings never shape the output.
            var writer = new XmlTextWriter(path, encoder);
            try
            {
                SaveObject(writer.BaseStream, serializableObject, comment);
            }
            finally
            {
                // Flush before Close so buffered bytes reach the file even when serialization
                // throws partway through.
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// To memory based XML text reader.
        /// </summary>
        /// <param name="serializableObject">The serializable object.</param>
        /// <returns></returns>
        public static XmlTextReader ToMemoryBasedXmlTextReader(IXmlDocumentSerializable serializableObject, string comment)
        {
            var memoryStream = new MemoryStream();
            SaveObject(memoryStream, serializableObject, comment);
            // Rewinds so the reader starts at the declaration; without this it would see an empty
            // stream.
            memoryStream.Seek(0, SeekOrigin.Begin);
            // The caller owns the reader, and closing it also releases the memory stream.
            return new XmlTextReader(memoryStream);
        }

        /// <summary>
        /// To memory based memory stream.
        /// </summary>
        /// <param name="serializableObject">The serializable object.</param>
        /// <returns></returns>
        public static MemoryStream ToMemoryStream(IXmlDocumentSerializable serializableObject, string comment)
        {
            var memoryStream = new MemoryStream();
            SaveObject(memoryStream, serializableObject, comment);
            // Returned at position zero and left open; the caller must dispose it.
            memoryStream.Seek(0, SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>
        /// To XML serialized string.
        /// </summary>
        /// <param name="serializableObject">The serializable object.</param>
        /// <returns></returns>
        public static string ToXmlSerializedString(IXmlDocumentSerializable serializableObject, string comment)
        {
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = ToMemoryStream(serializableObject, comment);

                // Decoding as UTF-8 matches the UTF-8 that XmlDocument.Save writes to a stream
                // with no declared encoding. If a byte order mark is written, it stays at the
                // start of the string as a U+FEFF character.
                var encoder = new UTF8Encoding(false, false);
                return encoder.GetString(memoryStream.ToArray());
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
            }
        }

        /// <summary>
        /// Transforms the with XSLT.
        /// </summary>
        /// <param name="serializableObject">The serializable object.</param>
        /// <param name="xsltFile">The XSLT file.</param>
        /// <returns></returns>
        public static string TransformWithXslt(IXmlDocumentSerializable serializableObject, XmlTextReader xsltFile)
        {
            XmlTextReader memoryXmlReader = null;
            XmlTextWriter transformedTextWriter = null;
            try
            {
                // The comment text is a placeholder only; it becomes an XML comment in the input,
                // which the style sheet normally skips.
                memoryXmlReader = ToMemoryBasedXmlTextReader(serializableObject, "Dummy Comment");
                // XPathDocument reads the whole input now, so the reader can be closed in finally
                // while the transform still runs from memory.
                var input = new XPathDocument(memoryXmlReader);
                var transformer = new XslCompiledTransform();
                // The style sheet is compiled again on every call; nothing is cached between
                // transforms.
                transformer.Load(xsltFile);
                var memoryStream = new MemoryStream();
                // This writer owns memoryStream, and closing it in finally also closes the stream.
                // The result is read out before that happens.
                transformedTextWriter = new XmlTextWriter(memoryStream, Encoders.UTF8NoIdent);
                transformedTextWriter.Formatting = Formatting.Indented;
                transformedTextWriter.Indentation = 4;
                transformer.Transform(input, null, transformedTextWriter);
                // The doctype is added as text in front of the output, so it never passes through
                // the style sheet. The line break after it is "\n\r" in that order.
                return "<!DOCTYPE HTML PUBLIC \" -//W3C//DTD HTML 4.0 Transitional//EN\">\n\r" +
                       Encoders.UTF8NoIdent.GetString(memoryStream.ToArray());
            }
            finally
            {
                if (memoryXmlReader != null)
                {
                    memoryXmlReader.Close();
                }

                if (transformedTextWriter != null)
                {
                    transformedTextWriter.Close();
                }
            }
        }

        /// <summary>
        /// Transforms the with embedded XSLT file.
        /// </summary>
        /// <param name="serializableObject">The serializable object.</param>
        /// <param name="assembly">The assembly.</param>
        /// <param name="namespacePath">The namespace path.</param>
        /// <returns></returns>
        public static string TransformWithEmbeddedXsltFile(IXmlDocumentSerializable serializableObject, Assembly assembly, string namespacePath)
        {
            XmlTextReader memoryXmlReader = null;
            try
            {
                // Whatever reads the embedded resource decides what happens when the path does not
                // match; this method only closes the reader it gets back.
                memoryXmlReader = assembly.GetEmbeddedXmlDocumentReader(namespacePath);
                return TransformWithXslt(serializableObject, memoryXmlReader);
            }
            finally
            {
                if (memoryXmlReader != null)
                {
                    memoryXmlReader.Close();
                }
            }
        }

        /// <summary>
        /// Loads the object.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="serializableObject">Data.</param>
        public static void LoadObject(string path, IXmlDocumentSerializable serializableObject)
        {
            var document = new XmlDocument();
            // A null resolver stops external DTDs and entities from being fetched while the file
            // loads.
            document.XmlResolver = null;
            document.Load(path);

            // Reachable only when the parser accepts a document with no root element. Malformed
            // XML throws from Load before this check.
            if (document.DocumentElement != null)
            {
                serializableObject.ReadXml(document.DocumentElement);
            }
            else
            {
                throw new ApplicationException("There is no document element!");
            }
        }

        /// <summary>
        /// Loads the object.
        /// </summary>
        /// <param name="xml">XML definition.</param>
        /// <param name="serializableObject">Data.</param>
        public static void LoadXml(string xml, IXmlDocumentSerializable serializableObject)
        {
            var document = new XmlDocument();
            // The same no-resolver rule applies to in-memory text.
            document.XmlResolver = null;
            document.LoadXml(xml);

            if (document.DocumentElement != null)
            {
                serializableObject.ReadXml(document.DocumentElement);
            }
            else
            {
                throw new ApplicationException("There is no document element!");
            }
        }

        /// <summary>
        /// From XML serialized string.
        /// </summary>
        /// <param name="serializedObject">The serialized object.</param>
        /// <param name="deserializeToObject">The deserialized object.</param>
        public static void FromXmlSerializedString(string serializedObject, IXmlDocumentSerializable deserializeToObject)
        {
            var document = new XmlDocument();
            // Repeats LoadXml for strings produced by ToXmlSerializedString.
            document.XmlResolver = null;
            document.LoadXml(serializedObject);

            if (document.DocumentElement != null)
            {
                deserializeToObject.ReadXml(document.DocumentElement);
            }
            else
            {
                throw new ApplicationException("There is no document element!");
            }
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, string value)
        {
            // A null value gives an empty text node, so the element is still written with no
            // content.
            var insert = element.OwnerDocument.CreateElement(name);
            XmlText text = element.OwnerDocument.CreateTextNode(value);
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="objectToSerialize">The object to serialize.</param>
        public static XmlElement AddElement(XmlElement element, string name, IXmlDocumentSerializable objectToSerialize)
        {
            var insert = (XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(name));
            objectToSerialize.WriteXml(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        public static XmlElement AddElement(XmlElement element, string name)
        {
            return (XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(name));
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, int value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Written with the current culture's number format; ReadElementInt32 also parses with
            // the current culture, so a round trip holds only on machines with matching settings.
            XmlText text = element.OwnerDocument.CreateTextNode(value.ToString());
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, Guid value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            XmlText text = element.OwnerDocument.CreateTextNode(value.ToString());
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, DateTime value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // The round-trip format keeps fractions of a second and the Kind, and reads back the
            // same on any locale with ReadElementDateTime.
            XmlText text = element.OwnerDocument.CreateTextNode(value.ToString("o", CultureInfo.InvariantCulture));
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, Rectangle value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Rectangle, Size and Point are stored as attributes rather than text, and the
            // ReadElement methods for them read the same attribute names.
            insert.SetAttribute("X", value.X.ToString());
            insert.SetAttribute("Y", value.Y.ToString());
            insert.SetAttribute("Width", value.Width.ToString());
            insert.SetAttribute("Height", value.Height.ToString());
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="color">The color.</param>
        public static XmlElement AddElement(XmlElement element, string name, Color color)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Stored as red,green,blue,alpha numbers, because of the false argument. The matching
            // reader is ReadElementColor.
            XmlText text = element.OwnerDocument.CreateTextNode(color.ToDelimitedString(false));
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, Size value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            insert.SetAttribute("Width", value.Width.ToString());
            insert.SetAttribute("Height", value.Height.ToString());
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, Point value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            insert.SetAttribute("X", value.X.ToString());
            insert.SetAttribute("Y", value.Y.ToString());
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, float value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Written with the invariant culture, so ReadElementFloat reads "1.5" back on any
            // locale.
            XmlText text = element.OwnerDocument.CreateTextNode(value.ToString(CultureInfo.InvariantCulture));
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, bool value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Writes "True" or "False", which bool.TryParse accepts without regard to case.
            XmlText text = element.OwnerDocument.CreateTextNode(value.ToString());
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="enumType">The enum type.</param>
        /// <param name="value">The value.</param>
        public static XmlElement AddElement(XmlElement element, string name, Type enumType, object value)
        {
            var insert = element.OwnerDocument.CreateElement(name);
            // Enum.GetName returns null for a value with no named member, which writes an empty
            // element. ReadElementEnum would then return null.
            XmlText text = element.OwnerDocument.CreateTextNode(Enum.GetName(enumType, value));
            insert.AppendChild(text);
            element.AppendChild(insert);
            return insert;
        }

        /// <summary>
        /// Reads the element string.
        /// </summary>
        /// <param name="element">The element.</param>
        public static string ReadElementString(XmlElement element)
        {
            // Only a text node that comes first counts; CDATA, a leading comment or child elements
            // give an empty string.
            XmlNode firstChild = element.FirstChild;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text))
            {
                return firstChild.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the element int32.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default value.</param>
        public static int ReadElementInt32(XmlElement element, int defaultValue)
        {
            XmlNode firstChild = element.FirstChild;
            int result;
            // A missing, empty or unparsable value returns defaultValue, never an exception.
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text) && int.TryParse(firstChild.Value, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the element GUID.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Guid ReadElementGuid(XmlElement element)
        {
            XmlNode firstChild = element.FirstChild;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text))
            {
                // Any malformed GUID text is swallowed and becomes Guid.Empty, so a corrupt value
                // cannot be told apart from an empty one.
                try
                {
                    return new Guid(firstChild.Value);
                }
                catch (Exception)
                {
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Reads the element boolean.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default value.</param>
        public static bool ReadElementBoolean(XmlElement element, bool defaultValue)
        {
            XmlNode firstChild = element.FirstChild;
            bool result;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text) && bool.TryParse(firstChild.Value, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the element float.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default value.</param>
        public static float ReadElementFloat(XmlElement element, float defaultValue)
        {
            XmlNode firstChild = element.FirstChild;
            float result;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text) && float.TryParse(firstChild.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the element double.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default value.</param>
        public static double ReadElementDouble(XmlElement element, double defaultValue)
        {
            XmlNode firstChild = element.FirstChild;
            double result;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text) && double.TryParse(firstChild.Value, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the element enum.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="enumType">The enum type.</param>
        public static object ReadElementEnum(XmlElement element, Type enumType)
        {
            XmlNode firstChild = element.FirstChild;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text))
            {
                // Unlike the other readers, a name that is present but unknown throws instead of
                // falling back; parsing is case-sensitive.
                return Enum.Parse(enumType, firstChild.Value);
            }

            return null;
        }

        /// <summary>
        /// Reads the element color.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Color ReadElementColor(XmlElement element)
        {
            XmlNode firstChild = element.FirstChild;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text))
            {
                // ToColor decides how the delimited text is parsed. Missing text falls back to
                // white.
                return firstChild.Value.ToColor();
            }

            return Color.White;
        }

        /// <summary>
        /// Reads the element rectangle.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Rectangle ReadElementRectangle(XmlElement element)
        {
            // No fallback: a missing attribute gives an empty string and int.Parse throws. Point
            // and Size below behave the same way.
            return new Rectangle { X = int.Parse(element.GetAttribute("X")), Y = int.Parse(element.GetAttribute("Y")), Width = int.Parse(element.GetAttribute("Width")), Height = int.Parse(element.GetAttribute("Height")) };
        }

        /// <summary>
        /// Reads the element point.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Point ReadElementPoint(XmlElement element)
        {
            return new Point { X = int.Parse(element.GetAttribute("X")), Y = int.Parse(element.GetAttribute("Y")) };
        }

        /// <summary>
        /// Reads the size of the element.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Size ReadElementSize(XmlElement element)
        {
            return new Size { Width = int.Parse(element.GetAttribute("Width")), Height = int.Parse(element.GetAttribute("Height")) };
        }

        /// <summary>
        /// Reads the element date time.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default value.</param>
        public static DateTime ReadElementDateTime(XmlElement element, DateTime defaultValue)
        {
            XmlNode firstChild = element.FirstChild;
            DateTime result;
            if ((firstChild != null) && (firstChild.NodeType == XmlNodeType.Text) && DateTime.TryParse(firstChild.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the node list.
        /// </summary>
        /// <typeparam name="TListType">The type of the list type.</typeparam>
        /// <param name="listToPopulate">The list to populate.</param>
        /// <param name="element">The element.</param>
        /// <param name="nodeName">Name of the node.</param>
        public static void ReadNodeList<TListType>(List<TListType> listToPopulate, XmlElement element, string nodeName)
        {
            // nodeName is an XPath expression relative to element, not just a tag name. Matches
            // that are not elements are skipped.
            XmlNodeList nodes = element.SelectNodes(nodeName);
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    // TListType needs a public parameterless constructor, and a type that does not
                    // implement IXmlDocumentSerializable throws InvalidCastException on the next
                    // line.
                    var newObj = Activator.CreateInstance<TListType>();
                    var serObj = (IXmlDocumentSerializable)newObj;
                    serObj.ReadXml((XmlElement)node);
                    // Items are appended, so existing list contents are kept and calling this
                    // twice duplicates them.
                    listToPopulate.Add(newObj);
                }
            }
        }

        /// <summary>
        /// Adds the node list.
        /// </summary>
        /// <typeparam name="TListType">The type of the list type.</typeparam>
        /// <param name="listToWrite">The list to write.</param>
        /// <param name="element">The element.</param>
        /// <param name="collectionNodeName">Name of the collection node.</param>
        /// <param name="nodeName">Name of the node.</param>
        public static XmlElement AddNodeList<TListType>(List<TListType> listToWrite, XmlElement element, string collectionNodeName, string nodeName)
        {
            // The collection element is always written, even for an empty list, so ReadNodeList
            // finds zero children instead of a missing node.
            XmlElement groups = AddElement(element, collectionNodeName);
            foreach (TListType listItem in listToWrite)
            {
                var serObj = (IXmlDocumentSerializable)listItem;
                AddElement(groups, nodeName, serObj);
            }

            return groups;
        }

        /// <summary>
        /// Reads the serialized object.
        /// </summary>
        /// <typeparam name="TObjectType">Type of the object type.</typeparam>
        /// <param name="element">The element.</param>
        public static TObjectType ReadSerializedObject<TObjectType>(XmlElement element)
        {
            // Same preconditions as ReadNodeList: a public parameterless constructor and an
            // IXmlDocumentSerializable implementation.
            var resultObject = Activator.CreateInstance<TObjectType>();
            var resultIntf = (IXmlDocumentSerializable)resultObject;
            resultIntf.ReadXml(element);
            return resultObject;
        }
    }
}
