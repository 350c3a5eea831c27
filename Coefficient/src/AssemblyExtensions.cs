/*
 * Reads resources embedded in an assembly's manifest and returns them as an XML reader, a string,
 * an icon, an image or an in-memory copy, or writes them to a file on disk; it also lists the
 * assembly's classes that can be assigned to a given type. Each helper looks up its resource by
 * the full manifest name passed as namespacePath. GetEmbeddedResource relies on the ToStream
 * stream extension to copy the data, and two of the helpers release a stream through
 * Miscellaneous.CleanDispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using Coefficient.Jade;


#region Assembly Extensions
public static class AssemblyExtensions {

    #region GetEmbeddedXmlDocumentReader

    public static XmlTextReader GetEmbeddedXmlDocumentReader( this Assembly assembly, string namespacePath ) {

        return new XmlTextReader( assembly.GetManifestResourceStream( namespacePath ) );

    }

    #endregion

    #region GetEmbeddedDocumentString

    public static string GetEmbeddedDocumentString( this Assembly assembly, string namespacePath ) {

        StreamReader sr = null;
        try {
            // The reader wraps the resource stream. The finally block passes it to CleanDispose
            // whether or not ReadToEnd throws.
            sr = new StreamReader( assembly.GetManifestResourceStream( namespacePath ) );
            return sr.ReadToEnd();
        } finally {
            Miscellaneous.CleanDispose( ref sr );
        }

    }

    #endregion

    #region GetEmbeddedIcon

    public static Icon GetEmbeddedIcon( this Assembly assembly, string namespacePath ) {

        return new Icon( assembly.GetManifestResourceStream( namespacePath ) );

    }

    #endregion

    #region GetEmbeddedResource

    public static MemoryStream GetEmbeddedResource( this Assembly assembly, string namespacePath ) {

        Stream stream = assembly.GetManifestResourceStream( namespacePath );
        // ToStream copies to the end of the resource in 32768-byte chunks, so the MemoryStream
        // receives every byte of it.
        MemoryStream memoryStream = new MemoryStream();

        // copy into the in memory stream
        stream.ToStream( memoryStream );

        return memoryStream;
    }

    #endregion

    #region ExtractEmbeddedResource

    public static void ExtractEmbeddedResource( this Assembly assembly, string namespacePath, string fileName ) {

        BinaryReader binaryReader = null;
        FileStream fileStream = null;
        try {
            // FileMode.Create replaces any existing file at fileName.
            fileStream = new FileStream( fileName, FileMode.Create );
            binaryReader = new BinaryReader( assembly.GetManifestResourceStream( namespacePath ) );

            // The buffer is sized to the full resource length, so the resource is read with one
            // call and written with one call.
            byte[] buffer = new byte[binaryReader.BaseStream.Length];
            binaryReader.Read( buffer, 0, (int)binaryReader.BaseStream.Length );
            fileStream.Write( buffer, 0, (int)binaryReader.BaseStream.Length );
        } finally {
            Miscellaneous.CleanDispose( ref fileStream );
        }
    }

    #endregion

    #region GetEmbeddedImage

    public static Image GetEmbeddedImage( this Assembly assembly, string namespacePath ) {

        try {
            // Any exception from looking up or decoding the image is replaced by an
            // InvalidOperationException that names the path, so the original exception type does
            // not reach the caller.
            return Image.FromStream( assembly.GetManifestResourceStream( namespacePath ) );
        } catch {
            throw new InvalidOperationException( "The namespace path: '" + namespacePath + "' is invalid, please ensure the image is marked as an Embedded Resource." );
        }

    }

    #endregion

    #region GetClasses

    public static IEnumerable<Type> GetClasses( this Assembly assembly, Type ofType ) {

        // Iteration is lazy, so modules are scanned only as the caller enumerates. A null ofType
        // yields every class. Otherwise the method yields ofType itself and every class assignable
        // to it, abstract ones included.
        foreach ( Module module in assembly.GetModules() )
            foreach ( System.Type t in module.GetTypes() )
                if ( ( ofType == null || ofType.IsAssignableFrom( t ) ) && t.IsClass )
                    yield return t;
    }

    #endregion

}

 #endregion
