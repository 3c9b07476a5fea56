/*
 * Carries an error message and, optionally, the exception behind it. Instances are created only
 * inside this assembly and are read-only elsewhere.
 */
using System;

namespace SrpEngine.WebGL
{
    public class ErrorEventArgs : EventArgs
    {
        #region Internal Constructors

        /// <summary>
        /// Exception stays null.
        /// </summary>
        internal ErrorEventArgs(string message) : this(message, null)
        {
        }

        internal ErrorEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        #endregion

        #region Public Properties

        public Exception Exception { get; private set; }

        public string Message { get; private set; }

        #endregion

    }
}
