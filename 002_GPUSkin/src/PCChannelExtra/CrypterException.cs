/*
 * Exception type whose only state is the message given to its base.
 */
using System;

namespace PCChannelExtra;

public class CrypterException : Exception
{
    public CrypterException(string message)
        : base(message)
    {
    }
}
