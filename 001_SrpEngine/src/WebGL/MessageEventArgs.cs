/*
 * Wraps a received frame's opcode and raw bytes. IsBinary tests the opcode, and GetStr formats the
 * bytes as a bracketed list of numbers.
 */
using System;


namespace SrpEngine.WebGL
{
    public class MessageEventArgs : EventArgs
    {
        #region Private Fields

        private byte[]  _rawData;
        #endregion

        #region Internal Constructors

        internal MessageEventArgs(Opcode opcode, byte[] rawData)
        {
            this.Opcode = opcode;
            _rawData = rawData;
        }

        #endregion

        #region Internal Properties

        internal Opcode Opcode { get; }

        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the stored array itself, so any change a reader makes is seen by every other
        /// holder of this object.
        /// </summary>
        public byte[] RawData => _rawData;

        public bool IsBinary => this.Opcode == Opcode.Binary;

        #endregion
        public string GetStr()
        {
            // Example: bytes {1, 2} give "[1,2,]", with a trailing comma.
            string str = "[";
            foreach (byte b in _rawData)
            {
                str += b.ToString() + ",";
            }
            str += "]";
            return str;
        }
    }
}
