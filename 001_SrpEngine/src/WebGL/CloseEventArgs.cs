/*
 * Carries a connection close code and an optional reason; only this assembly can create it or set
 * WasClean. StatusCode maps the raw code onto CloseStatusCode and returns Unknown for any value
 * that is not a defined member.
 */
using System;

namespace SrpEngine.WebGL
{
    public class CloseEventArgs : EventArgs
    {
        #region Internal Constructors

        /// <summary>
        /// Leaves Code at 0 and Reason null.
        /// </summary>
        internal CloseEventArgs()
        {
        }

        internal CloseEventArgs(ushort code) : this(code, null)
        {
        }

        internal CloseEventArgs(CloseStatusCode code) : this((ushort)code, null)
        {
        }

        internal CloseEventArgs(CloseStatusCode code, string reason) : this((ushort)code, reason)
        {
        }

        internal CloseEventArgs(ushort code, string reason)
        {
            Code = code;
            Reason = reason;
        }

        #endregion

        #region Public Properties

        public ushort Code { get; private set; }

        public string Reason { get; private set; }

        public bool WasClean { get; internal set; }

        /// <summary>
        /// The enum is returned only for a matching member, while the raw number stays readable
        /// through Code.
        /// </summary>
        public CloseStatusCode StatusCode
        {
            get
            {
                return Enum.IsDefined(typeof(CloseStatusCode), Code)
                       ? (CloseStatusCode)Code
                       : CloseStatusCode.Unknown;
            }
        }
        #endregion
    }
}
