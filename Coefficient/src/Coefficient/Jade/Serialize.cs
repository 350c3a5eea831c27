/*
 * Converts objects to and from XML (XmlSerializer) and binary (BinaryFormatter) form, as strings,
 * Base64, byte arrays and files. Some variants add GZip compression and symmetric encryption
 * through Compress and Cryptography. Writers use a plain formatter, while binary readers use one
 * from NewBinaryFormatter<T>, whose ExpectedTypesBinder refuses any type not reachable from T.
 * Layered variants compress then encrypt when writing and decrypt then decompress when reading, so
 * data must be read back by the matching pair. Many methods absorb failures: writers show a
 * message box and return null, false or nothing, and most readers return default(T).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace Coefficient.Jade
{
   public static class Serialize
   {
      public static BinaryFormatter NewBinaryFormatter()
      {
         // The simple assembly format records assemblies by simple name without version, so data
         // written against one build of an assembly can be read by another.
         return new BinaryFormatter { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple };
      }

      /// <summary>
      /// A binary formatter for reading a T: it creates only T and the types that T's serialized
      /// fields declare, so data from elsewhere cannot make it create other types.
      /// </summary>
      private static BinaryFormatter NewBinaryFormatter<T>()
      {
         BinaryFormatter formatter = NewBinaryFormatter();
         formatter.Binder = new ExpectedTypesBinder(typeof(T));
         return formatter;
      }

      private class ExpectedTypesBinder : SerializationBinder
      {
         /// <summary>
         /// Allowed types keyed by full name, or by Name when FullName is null, as it is for
         /// generic parameters; BindToType compares incoming type names against these keys.
         /// </summary>
         private readonly Dictionary<string, Type> memberTypes = new Dictionary<string, Type>();

         public ExpectedTypesBinder(Type expected)
         {
            Add(expected);
         }

         /// <summary>
         /// Walks from a type to its base types, array element type, generic arguments and the
         /// declared instance fields, public or private, that are not marked NonSerialized. The
         /// ContainsKey check ends the recursion on cycles, such as a node class with a field of
         /// its own type, and null ends it above the top of the base chain.
         /// </summary>
         private void Add(Type type)
         {
            if (type == null || memberTypes.ContainsKey(type.FullName ?? type.Name))
               return;
            memberTypes[type.FullName ?? type.Name] = type;
            Add(type.BaseType);
            if (type.HasElementType)
               Add(type.GetElementType());
            foreach (Type argument in type.GetGenericArguments())
               Add(argument);
            // DeclaredOnly is enough because inherited fields are reached through the
            // Add(type.BaseType) call above.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
               if (!field.IsNotSerialized)
                  Add(field.FieldType);
         }

         /// <summary>
         /// Looks up typeName alone and ignores assemblyName. A field typed as object or as an
         /// interface admits only that declared type, so a different concrete type stored in such a
         /// field fails here with a SerializationException, which the reading methods treat like
         /// any other failure.
         /// </summary>
         public override Type BindToType(string assemblyName, string typeName)
         {
            Type type;
            if (!memberTypes.TryGetValue(typeName, out type))
               throw new SerializationException("Unexpected type in the data: " + typeName);
            return type;
         }
      }

      /// <summary>
      /// Returns false with no message when the file cannot be created, false after a message box
      /// when serialization fails, and true otherwise. The finally block closes the writer on both
      /// outcomes of the second try.
      /// </summary>
      public static bool SerializeToXmlFile(string path, object toSerialize)
      {
         XmlTextWriter tw;
         try
         {
            tw = new XmlTextWriter(path, Encoding.UTF8);
            tw.Formatting = Formatting.Indented;
         }
         catch (Exception)
         {
            return false;
         }

         try
         {
            XmlSerializer s = new XmlSerializer(toSerialize.GetType());
            s.Serialize(tw, toSerialize);
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
         }
         finally
         {
            tw.Close();
         }

         return true;
      }

      /// <summary>
      /// A null toSerialize throws at GetType, which the catch reports before the method returns
      /// null.
      /// </summary>
      public static string SerializeToXmlString(object toSerialize)
      {
         try
         {
            StringWriter sw = new StringWriter();
            XmlSerializer s = new XmlSerializer(toSerialize.GetType());
            s.Serialize(sw, toSerialize);
            return sw.ToString();
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
         return null;
      }

      /// <summary>
      /// Any failure, including malformed XML or a null string, returns default(T) with no message,
      /// so callers cannot tell a failure from a stored default value.
      /// </summary>
      public static T DeserializeFromXmlString<T>(string xmlString)
      {
         try
         {
            XmlSerializer s = new XmlSerializer(typeof(T));
            return (T)s.Deserialize(new StringReader(xmlString));
         }
         catch (Exception)
         {
         }
         return default(T);
      }

      public static T DeserializeFromXmlFile<T>(string path)
      {
         XmlTextReader tr;
         try
         {
            tr = new XmlTextReader(path);
            // A null resolver stops the reader from fetching external DTDs or entities that the
            // file refers to.
            tr.XmlResolver = null;
         }
         catch (Exception)
         {
            return default(T);
         }
         try
         {
            XmlSerializer s = new XmlSerializer(typeof(T));
            return (T)s.Deserialize(tr);
         }
         catch(Exception)
         { }
         finally
         {
            // Also runs after the return inside the try, so once opened the reader is closed on
            // every path.
            tr.Close();
         }
         return default(T);
      }

      public static string SerializeToBinaryBase64(object toSerialize)
      {
         try
         {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = NewBinaryFormatter();
            bf.Serialize(ms, toSerialize);
            // ToArray still returns the contents after Close on a MemoryStream.
            ms.Close();

            return Convert.ToBase64String(ms.ToArray());
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }

         return null;
      }

      public static byte[] SerializeToBinary(object toSerialize)
      {
         try
         {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = NewBinaryFormatter();
            bf.Serialize(ms, toSerialize);
            ms.Close();

            return ms.ToArray();
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }

         return null;
      }

      public static void SerializeToBinaryFile(object toSerialize, string path)
      {
         try
         {
            // FileMode.Create truncates an existing file before any bytes are serialized.
            FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            BinaryFormatter bf = NewBinaryFormatter();
            bf.Serialize(fs, toSerialize);
            fs.Flush();
            fs.Close();
            fs.Dispose();
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }

      public static T DeserializeFromBinaryBase64<T>(string objectData)
      {
         try
         {
            // Invalid Base64 throws FormatException here, which the catch below turns into
            // default(T).
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(objectData));
            ms.Seek(0, SeekOrigin.Begin);
            BinaryFormatter bf = NewBinaryFormatter<T>();
            T obj = (T)bf.Deserialize(ms);
            ms.Close();

            return obj;
         }
         catch (Exception)
         {
         }

         return default(T);
      }

      public static void SerializeToBinaryFileEncrypted(string path, object toSerialize, SymmetricAlgorithmType algorithm, string password)
      {
         MemoryStream binarySerialized = null;
         FileStream encryptedBinaryFile = null;

         try
         {
            binarySerialized = new MemoryStream();

            BinaryFormatter formatter = NewBinaryFormatter();

            try
            {
               formatter.Serialize(binarySerialized, toSerialize);
            }
            catch (SerializationException ex)
            {
               MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               // The file is left as it was, not replaced by an empty one.
               return;
            }

            // Rewinds after writing so that encryption reads the serialized bytes from the start;
            // without this it would read nothing.
            binarySerialized.Seek(0, SeekOrigin.Begin);

            // Only SerializationException is caught above. Failures in opening the file or
            // encrypting reach the caller after the finally block has closed both streams.
            encryptedBinaryFile = new FileStream(path, FileMode.Create);

            Cryptography.SymmetricEncryptStream(binarySerialized, encryptedBinaryFile, algorithm, password);
         }
         finally
         {
            if (binarySerialized != null)
            {
               binarySerialized.Close();
               binarySerialized.Dispose();
            }

            if (encryptedBinaryFile != null)
            {
               encryptedBinaryFile.Close();
               encryptedBinaryFile.Dispose();
            }
         }
      }

      public static T DeserializeFromBinaryFileEncrypted<T>(string path, SymmetricAlgorithmType algorithm, string password)
      {
         FileStream encryptedBinaryFile = null;
         MemoryStream decryptedBinary = null;

         try
         {
            decryptedBinary = new MemoryStream();

            encryptedBinaryFile = new FileStream(path, FileMode.Open);

            // Decrypts the whole file into memory first, which is why the stream is rewound before
            // deserializing.
            Cryptography.SymmetricDecryptStream(encryptedBinaryFile, decryptedBinary, algorithm, password);

            decryptedBinary.Seek(0, SeekOrigin.Begin);

            BinaryFormatter formatter = NewBinaryFormatter<T>();

            try
            {
               // A type refused by ExpectedTypesBinder arrives as a SerializationException and is
               // shown in a message box, after which default(T) is returned. Other exceptions,
               // such as a missing file, reach the caller.
               return (T)formatter.Deserialize(decryptedBinary);
            }
            catch (SerializationException ex)
            {
               MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + ex.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
         }
         finally
         {
            if (decryptedBinary != null)
            {
               decryptedBinary.Close();
               decryptedBinary.Dispose();
            }

            if (encryptedBinaryFile != null)
            {
               encryptedBinaryFile.Close();
               encryptedBinaryFile.Dispose();
            }
         }

         return default(T);
      }

      public static T DeserializeFromBinary<T>(byte[] objectData)
      {
         try
         {
            // A null array throws ArgumentNullException here, which the catch below turns into
            // default(T).
            MemoryStream ms = new MemoryStream(objectData);
            ms.Seek(0, SeekOrigin.Begin);
            BinaryFormatter bf = NewBinaryFormatter<T>();
            T obj = (T)bf.Deserialize(ms);
            ms.Close();
            ms.Dispose();

            return obj;
         }
         catch (Exception)
         {
         }

         return default(T);
      }

      public static T DeserializeFromBinaryFile<T>(string path)
      {
         try
         {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryFormatter bf = NewBinaryFormatter<T>();
            T obj = (T)bf.Deserialize(fs);
            fs.Close();
            fs.Dispose();

            return obj;
         }
         catch (Exception)
         {
         }

         return default(T);
      }

      public static void SerializeToBinaryCompressedEncryptedFile(string path, object toSerialize, SymmetricAlgorithmType algorithm, string password)
      {
         // Compression comes before encryption because encrypted output is close to random and
         // barely compresses. The reader must undo the steps in reverse order.
         byte[] b = SerializeToBinary(toSerialize);
         b = Compress.GZipCompressBytes(b);
         b = Cryptography.SymmetricEncryptBytes(b, algorithm, password);
         // WriteAllBytes replaces any existing file, and its exceptions are not caught here.
         File.WriteAllBytes(path, b);
      }

      public static T DeserializeFromBinaryCompressedEncryptedFile<T>(string path, SymmetricAlgorithmType algorithm, string password)
      {
         // This method catches nothing itself; only the final DeserializeFromBinary step turns a
         // failure into default(T).
         byte[] b = File.ReadAllBytes(path);
         b = Cryptography.SymmetricDecryptBytes(b, algorithm, password);
         b = Compress.GZipDecompressBytes(b);
         return DeserializeFromBinary<T>(b);
      }

      public static byte[] SerializeToBinaryCompressedEncryptedBytes(object toSerialize, SymmetricAlgorithmType algorithm, string password)
      {
         byte[] binaryData = SerializeToBinary(toSerialize);
         binaryData = Compress.GZipCompressBytes(binaryData);
         binaryData = Cryptography.SymmetricEncryptBytes(binaryData, algorithm, password);
         return binaryData;
      }

      public static T DeserializeFromBinaryCompressedEncryptedBytes<T>(byte[] data, SymmetricAlgorithmType algorithm, string password)
      {
         data = Cryptography.SymmetricDecryptBytes(data, algorithm, password);
         data = Compress.GZipDecompressBytes(data);
         return DeserializeFromBinary<T>(data);
      }

      public static void SerializeToXmlCompressedEncryptedFile(string path, object toSerialize, SymmetricAlgorithmType algorithm, string password)
      {
         String s = SerializeToXmlString(toSerialize);

         // UTF-8 bytes of the XML text; the matching reader decodes them with the same encoding.
         byte[] data = Encoding.UTF8.GetBytes(s);

         data = Compress.GZipCompressBytes(data);
         data = Cryptography.SymmetricEncryptBytes(data, algorithm, password);
         File.WriteAllBytes(path, data);
      }

      public static T DeserializeFromXmlCompressedEncryptedFile<T>(string path, SymmetricAlgorithmType algorithm, string password)
      {
         byte[] b = File.ReadAllBytes(path);
         b = Cryptography.SymmetricDecryptBytes(b, algorithm, password);
         b = Compress.GZipDecompressBytes(b);
         return DeserializeFromXmlString<T>(Encoding.UTF8.GetString(b));
      }

      public static T DeserializeFromResource<T>(Assembly assembly, string namespacePath)
      {
         XmlTextReader tr;
         try
         {
            // GetManifestResourceStream returns null for an unknown resource name, and the reader
            // constructor then throws, so a wrong namespacePath yields default(T).
            tr = new XmlTextReader(assembly.GetManifestResourceStream(namespacePath));
            tr.XmlResolver = null;
         }
         catch (Exception)
         {
            return default(T);
         }
         try
         {
            XmlSerializer s = new XmlSerializer(typeof(T));
            return (T)s.Deserialize(tr);
         }
         catch(Exception)
         { }
         finally
         {
            tr.Close();
         }
         return default(T);
      }
   }
}
