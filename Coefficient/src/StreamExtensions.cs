using System.IO;

#region Stream Extensions

public static class StreamExtensions {

    public static void ToStream( this Stream input, Stream output, int bufferSize, int length ) {
        byte[] bytes = new byte[bufferSize];
        int numBytesToRead = bufferSize;
        int numBytesRead = -1;
        while ( length > 0 && ( numBytesRead = input.Read( bytes, 0, length < bufferSize ? length : bufferSize ) ) > 0 ) {

            // The read never asks for more than length, so all that was read is written.
            numBytesToRead = numBytesRead;
            output.Write( bytes, 0, numBytesToRead );
            length -= numBytesToRead;
        }
    }

    /// <summary>
    /// Copy this instance's contents to the another target stream.
    /// </summary>
    /// <param name="input">The current stream instance.</param>
    /// <param name="output">The target stream to copy to.</param>
    public static void ToStream( this Stream input, Stream output ) {
        // Copies to the end of the input, however long it is.
        input.CopyTo( output, 32768 );
    }

}

#endregion
