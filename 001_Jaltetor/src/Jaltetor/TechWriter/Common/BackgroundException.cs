/*
 * Wraps an exception, reusing its message and keeping it as the inner exception.
 */
using System;

namespace Jaltetor.TechWriter.Common
{
    public class BackgroundException : Exception
    {
        public BackgroundException(Exception innerException) : base(innerException.Message, innerException)
        {}
    }
}
