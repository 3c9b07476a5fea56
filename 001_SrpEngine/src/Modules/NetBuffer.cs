/*
 * Growable byte buffer with separate read and write offsets: callers Prepare space, write into
 * Buffer at the returned offset, Submit the bytes written, and Consume the bytes read from
 * DataStart.
 */
using System;

namespace SrpEngine.Modules
{
    sealed class NetBuffer
    {
        private byte[] buffer;
        private int readPos;
        private int writePos;

        public NetBuffer(int capacity)
        {
            buffer = new byte[capacity];
            readPos = 0;
            writePos = 0;
        }

        public byte[] Buffer { get { return buffer; } }
        public int DataStart { get { return readPos; } }
        public int Payload { get { return writePos - readPos; } }

        public int Prepare(int length)
        {
            // Example: with capacity 8, read offset 3 and write offset 7, Prepare(4) finds 1 byte
            // free, so Reserve(8) compacts the 4 unread bytes to the front and returns write
            // offset 4.
            if (buffer.Length - writePos < length)
                Reserve(Payload + length);
            return writePos;
        }

        public bool Submit(int length)
        {
            writePos += length;
            // Clamps the offset to the end and returns false when more was submitted than fits.
            if (writePos > buffer.Length)
            {
                writePos = buffer.Length;
                return false;
            }
            return true;
        }

        public void Consume(int length)
        {
            readPos += length;
            // Draining all data rewinds both offsets to 0, so the whole array is reused.
            if (readPos >= writePos)
            {
                readPos = 0;
                writePos = 0;
            }
        }

        public void Reserve(int capacity)
        {
            if (buffer.Length >= capacity)
            {
                int num = Payload;
                System.Array.Copy(buffer, readPos, buffer, 0, num);
                readPos = 0;
                writePos = num;
            }
            else
            {
                // Grows to at least double the old size, which keeps reallocations infrequent
                // under repeated small reserves.
                byte[] array = new byte[Math.Max(buffer.Length * 2, capacity)];
                int num = Payload;
                System.Array.Copy(buffer, readPos, array, 0, num);
                buffer = array;
                readPos = 0;
                writePos = num;
            }
        }
    }
}
