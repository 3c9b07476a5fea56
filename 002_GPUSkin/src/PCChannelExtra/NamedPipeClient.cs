/*
 * Carries framed command messages over a local named pipe. Connect opens the pipe and starts a
 * background reader, and the owner must then call UpdateMsg regularly to receive messages and
 * learn of a broken link. SendMsg writes whole frames on the caller's thread, and Disconnect
 * closes the stream. The reader thread and the owner share only the message queue and the broken
 * flag.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace PCChannelExtra;

public interface INamedPipeClientCallBack
{
    void OnReceiveMsg(int cmd, byte[] data);

    void OnConnectionBroken(object obj);
}

/// <summary>
/// Named-pipe link to the hall. Each message is an int cmd, an int length and the data (machine
/// byte order). A reader thread queues what arrives; UpdateMsg hands it to the callback on the
/// caller's thread, and reports a broken pipe there once.
/// </summary>
public sealed class NamedPipeClient
{
    private readonly INamedPipeClientCallBack callBack;

    private NamedPipeClientStream stream;

    /// <summary>
    /// The reader thread fills this queue and UpdateMsg drains it; the concurrent queue lets both
    /// sides use it without a lock.
    /// </summary>
    private readonly ConcurrentQueue<(int cmd, byte[] data)> msgQueue = new ConcurrentQueue<(int, byte[])>();

    private volatile bool broken;

    public NamedPipeClient(INamedPipeClientCallBack callBack)
    {
        this.callBack = callBack;
    }

    public bool Connect(string pipeName, uint timeout)
    {
        try
        {
            stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
            stream.Connect((int)timeout);
        }
        catch (Exception)
        {
            stream?.Dispose();
            stream = null;
            return false;
        }
        // The stream is handed to the thread, so the reader can later tell whether it still
        // belongs to the current connection.
        new Thread(ReadLoop) { IsBackground = true }.Start(stream);
        return true;
    }

    private void ReadLoop(object obj)
    {
        var reader = new BinaryReader((Stream)obj);
        try
        {
            while (true)
            {
                int cmd = reader.ReadInt32();
                // Reading past the end of a closed pipe throws, which ends the loop.
                msgQueue.Enqueue((cmd, reader.ReadBytes(reader.ReadInt32())));
            }
        }
        catch (Exception)
        {
            // A failure is reported only if the failed stream is still current; after Disconnect
            // the field is null, so the flag is set false.
            broken = stream == obj;
        }
    }

    public void UpdateMsg()
    {
        while (msgQueue.TryDequeue(out var msg))
        {
            callBack.OnReceiveMsg(msg.cmd, msg.data);
        }
        if (broken)
        {
            broken = false;
            // The stream is closed before the callback runs, so a reconnect made inside the
            // callback starts from a closed link.
            Disconnect();
            callBack.OnConnectionBroken(this);
        }
    }

    public void SendMsg(int cmd, byte[] data)
    {
        if (stream == null)
        {
            return;
        }
        try
        {
            // For cmd 7 with 3 data bytes, the frame is 11 bytes: cmd at offset 0, the length 3 at
            // offset 4, and the data at offset 8.
            var buffer = new byte[8 + data.Length];
            BitConverter.TryWriteBytes(buffer.AsSpan(0), cmd);
            BitConverter.TryWriteBytes(buffer.AsSpan(4), data.Length);
            data.CopyTo(buffer, 8);
            stream.Write(buffer, 0, buffer.Length);
            stream.Flush();
        }
        catch (IOException)
        {
            // A write failure is reported through the next UpdateMsg, the same way a read failure
            // is.
            broken = true;
        }
    }

    public void Disconnect()
    {
        var s = stream;
        stream = null;
        s?.Dispose();
    }
}
