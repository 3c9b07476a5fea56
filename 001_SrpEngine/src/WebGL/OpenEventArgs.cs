/*
 * Signals that a connection opened. It carries no data, and only this assembly creates it.
 */
using System;

namespace SrpEngine.WebGL
{
    public class OpenEventArgs : EventArgs
    {
        #region Internal Constructors

        internal OpenEventArgs()
        {
        }

        #endregion
    }
}
