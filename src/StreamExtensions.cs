/*
 * Copies one stream into another in fixed-size chunks, checking arguments and stream state first.
 */
using System.IO;

public static class StreamExtensions
{
    public static void CopyTo(this Stream original, Stream destination)
    {
        if (destination == null)
        {
            throw new System.ArgumentNullException("destination");
        }
        // A stream that can neither read nor write counts as disposed, so this check runs before
        // the read and write checks.
        if (!original.CanRead && !original.CanWrite)
        {
            throw new System.ObjectDisposedException("ObjectDisposedException");
        }
        if (!destination.CanRead && !destination.CanWrite)
        {
            throw new System.ObjectDisposedException("ObjectDisposedException");
        }
        if (!original.CanRead)
        {
            throw new System.NotSupportedException("NotSupportedException source");
        }
        if (!destination.CanWrite)
        {
            throw new System.NotSupportedException("NotSupportedException destination");
        }

        const int defaultBufferSize = 0x1000;
        byte[] buffer = new byte[defaultBufferSize];
        int numRead;

        // Read returning 0 ends the loop, and only the numRead bytes filled in each pass are
        // written.
        while ((numRead = original.Read(buffer, 0, buffer.Length)) != 0)
        {
            destination.Write(buffer, 0, numRead);
        }
    }
}
