/*
 * Reads and writes a file through FileStream while XORing each byte with the key byte at its file
 * position modulo the key length. The same key therefore both encodes and decodes, and
 * SetEncryptKey must be called first.
 */
using System.IO;

public class EncryptStream : FileStream
{
    private byte[] encryptKey;

    public EncryptStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, bool useAsync) : base(path, mode, access, share, bufferSize, useAsync)
    {

    }

    public EncryptStream(string path, FileMode mode) : base(path, mode)
    {

    }

    ///   <summary>   
    ///   设置加密秘钥   
    ///   </summary>   

    public void SetEncryptKey(byte[] encryptKey)
    {
        this.encryptKey = encryptKey;
    }

    public override int Read(byte[] array, int offset, int count)
    {
        // Captured before the read advances Position, so each byte pairs with its own file offset.
        long position = Position;
        int result = base.Read(array, offset, count);

        ///自定义加密
        for (int i = 0; i < result; i++)
        {
            array[offset + i] = (byte)(array[offset + i] ^ encryptKey[(position + i) % encryptKey.Length]);
        }

        return result;
    }

    public override void Write(byte[] array, int offset, int count)
    {
        ///自定义加密
        for (int i = 0; i < count; i++)
        {
            // Transforms the caller's array in place before passing it to the base write.
            array[offset + i] = (byte)(array[offset + i] ^ encryptKey[(Position + i) % encryptKey.Length]);
        }

        base.Write(array, offset, count);
        return;
    }
}
