/*
 * A base class that lets a derived object save itself and load itself back in several formats:
 * XML, Base64 text of its binary form, raw binary bytes, encrypted binary, compressed and
 * encrypted binary, or gzip-compressed XML. Each format is handled by the Serialize and Compress
 * helpers. The object keeps a path in memberFilename, set by the load methods and by the two
 * encrypted file saves, and the parameterless save overloads reuse it. The Load methods return
 * whatever the deserializer gives, while the TryLoad methods fall back to a new instance built
 * with the type's parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Coefficient.Jade {
    #region SerializableObject (Abstract Class)

    [System.Serializable()]
    public abstract class SerializableObject {

        #region Variables

        /// <summary>
        /// NonSerialized keeps the path out of binary output, and XmlIgnore on Filename keeps it
        /// out of XML. A deserialized object therefore knows its path only when the loader sets it.
        /// </summary>
        [NonSerialized()]
        string memberFilename;

        #endregion

        #region Properties

        [Browsable( false ), XmlIgnore()]
        public string Filename {
            get { return memberFilename; }
            set { memberFilename = value; }
        }

        #endregion

        #region Write

        /// <summary>
        /// Writes XML to path without changing Filename, so a later Save() still writes to the
        /// earlier path.
        /// </summary>
        public virtual bool Save( string path ) {

            return Serialize.SerializeToXmlFile( path, this );

        }

        public virtual bool Save() {

            return Serialize.SerializeToXmlFile( memberFilename, this );

        }

        #endregion

        #region To / From Binary Base64

        public bool SaveBinary( string path ) {

            string data = Serialize.SerializeToBinaryBase64( this );

            // A failed serialization leaves the file as it was.
            if ( data == null )
                return false;

            // Encoding.Default here matches the encoding that LoadBinary and TryLoadBinary read
            // with.
            File.WriteAllText( path, data, Encoding.Default );

            return true;
        }

        public bool SaveBinary() {

            return SaveBinary( memberFilename );
        }

        public string ToBinaryBase64() {

            return Serialize.SerializeToBinaryBase64( this );

        }

        #endregion

        #region Write Encrypted

        /// <summary>
        /// Filename is updated before serialization starts, so it has already changed if the
        /// serializer throws.
        /// </summary>
        public void SaveBinaryEncrypted( string path, SymmetricAlgorithmType algorithm, string password ) {

            memberFilename = path;

            Serialize.SerializeToBinaryFileEncrypted( path, this, algorithm, password );

        }

        #endregion

        #region Load

        public static T Load<T>( string path ) {

            T load = Serialize.DeserializeFromXmlFile<T>( path );

            // T must derive from SerializableObject, because the result is cast in order to reach
            // memberFilename.
            if ( load != null )
                ( load as SerializableObject ).memberFilename = path;

            return load;
        }

        public static T LoadBinary<T>( string path ) {

            string data = File.ReadAllText( path, Encoding.Default );
            T load = Serialize.DeserializeFromBinaryBase64<T>( data );

            if ( load != null )
                ( load as SerializableObject ).memberFilename = path;

            return load;
        }

        /// <summary>
        /// Unlike LoadBinary, this leaves Filename unset on the result.
        /// </summary>
        public static T FromBinaryBase64<T>( string binary ) {

            return Serialize.DeserializeFromBinaryBase64<T>( binary );

        }

        public static T LoadBinaryEncrypted<T>( string path, SymmetricAlgorithmType algorithm, string password ) {

            T load = Serialize.DeserializeFromBinaryFileEncrypted<T>( path, algorithm, password );

            if ( load != null )
                ( load as SerializableObject ).memberFilename = path;

            return load;

        }

        /// <summary>
        /// Falls back to a fresh L only when the deserializer returns null, and an exception from
        /// the deserializer passes on to the caller. L needs a public parameterless constructor for
        /// the fallback.
        /// </summary>
        public static L TryLoad<L>( string path ) {

            L load = Serialize.DeserializeFromXmlFile<L>( path );

            if ( load == null )
                load = Activator.CreateInstance<L>();

            ( load as SerializableObject ).memberFilename = path;

            return load;

        }

        /// <summary>
        /// Any exception raised while reading or decoding is swallowed. The fallback instance keeps
        /// a null Filename, whereas TryLoad and TryLoadBinaryEncrypted set it.
        /// </summary>
        public static L TryLoadBinary<L>( string path ) {

            try {

                string data = File.ReadAllText( path, Encoding.Default );
                L load = Serialize.DeserializeFromBinaryBase64<L>( data );

                if ( load != null ) {

                    ( load as SerializableObject ).memberFilename = path;
                    return load;
                }

            } catch {
            }

            return Activator.CreateInstance<L>();
        }

        public static T TryLoadBinaryEncrypted<T>( string path, SymmetricAlgorithmType algorithm, string password ) {

            // Like the other try-loaders, a missing or unreadable file gives a new instance.
            T load = default( T );
            try {
                load = Serialize.DeserializeFromBinaryFileEncrypted<T>( path, algorithm, password );
            } catch {
            }

            if ( load == null )
                load = Activator.CreateInstance<T>();

            ( load as SerializableObject ).memberFilename = path;

            return load;
        }

        /// <summary>
        /// type serves only to find the assembly that holds the resource, and Filename is not set.
        /// </summary>
        public static T LoadFromEmbeddedResource<T>( Type type, string namespacePath ) {

            return Serialize.DeserializeFromResource<T>( type.Module.Assembly, namespacePath );

        }

        #endregion

        #region Serialize To Binary

        public byte[] SerializeBinary() {

            return Serialize.SerializeToBinary( this );

        }

        /// <summary>
        /// Filename is set to an empty string, so the result is not tied to any file.
        /// </summary>
        public static T DeserializeBinary<T>( byte[] data ) {

            T output = Serialize.DeserializeFromBinary<T>( data );

            if ( output != null )
                ( output as SerializableObject ).memberFilename = string.Empty;

            return output;
        }

        #endregion

        #region Serialize To String

        public string SerializeToXmlString() {

            return Serialize.SerializeToXmlString( this );
        }

        public static L LoadFromXmlString<L>( string data ) {

            return Serialize.DeserializeFromXmlString<L>( data );

        }

        #endregion

        #region GZip Compression

        /// <summary>
        /// The XML is encoded as UTF-8 and then gzipped; LoadCompressedXml reverses these steps.
        /// </summary>
        public void SaveCompressedXml( string path ) {

            string xml = Serialize.SerializeToXmlString( this );
            byte[] data = UTF8Encoding.UTF8.GetBytes( xml );

            File.WriteAllBytes( path, Compress.GZipCompressBytes( data ) );

        }

        public void SaveCompressedXml() {

            SaveCompressedXml( memberFilename );

        }

        public byte[] ToBinaryEncryptedCompressedBytes( SymmetricAlgorithmType algorithm, string password ) {

            return Serialize.SerializeToBinaryCompressedEncryptedBytes( this, algorithm, password );

        }

        public static T FromBinaryEncryptedCompressedBytes<T>( byte[] data, SymmetricAlgorithmType algorithm, string password ) {

            return Serialize.DeserializeFromBinaryCompressedEncryptedBytes<T>( data, algorithm, password );

        }

        public void SaveBinaryEncryptedCompressedFile( string file, SymmetricAlgorithmType algorithm, string password ) {

            memberFilename = file;

            Serialize.SerializeToBinaryCompressedEncryptedFile( file, this, algorithm, password );

        }
        
        public static T LoadBinaryEncryptedCompressedFile<T>( string file, SymmetricAlgorithmType algorithm, string password ) where T : SerializableObject {

            T load = Serialize.DeserializeFromBinaryCompressedEncryptedFile<T>( file, algorithm, password );
            if ( load != null )
                load.memberFilename = file;
            return load;

        }

        public static T LoadCompressedXml<T>( string file ) where T : SerializableObject {

            byte[] data = File.ReadAllBytes( file );

            data = Compress.GZipDecompressBytes( data );

            string xml = UTF8Encoding.UTF8.GetString( data );

            T load = Serialize.DeserializeFromXmlString<T>( xml );

            if ( load != null )
                load.memberFilename = file;

            return load;
        }

        /// <summary>
        /// Any exception from the deserializer produces an empty T that still records file, so
        /// Save() and SaveCompressedXml() on it write to that path.
        /// </summary>
        public static T TryLoadBinaryEncryptedCompressedFile<T>( string file, SymmetricAlgorithmType algorithm, string password ) where T : SerializableObject {

            try {

                T load = Serialize.DeserializeFromBinaryCompressedEncryptedFile<T>( file, algorithm, password );

                if ( load != null ) {
                    load.memberFilename = file;
                    return load;
                }

            } catch { }

            T empty = Activator.CreateInstance<T>();
            empty.memberFilename = file;

            return empty;

        }
        #endregion

    }

    #endregion

}
