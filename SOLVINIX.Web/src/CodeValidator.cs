using System;

namespace SOLVINIX
{
    /// <summary>
    /// Argument checks that throw ArgumentException.
    /// </summary>
    internal static class CodeValidator
    {
        /// <summary>
        /// Throw ArgumentException unless the argument is valid
        /// </summary>
        /// <param name="isValid">Whether the argument is valid</param>
        public static void ArgumentValidIf(bool isValid)
        {
            if (!isValid) throw new ArgumentException();
        }

        /// <summary>
        /// Throw ArgumentException with a message unless the argument is valid
        /// </summary>
        /// <param name="isValid">Whether the argument is valid</param>
        /// <param name="message">The exception message</param>
        public static void ArgumentValidIf(bool isValid, string message)
        {
            if (!isValid) throw new ArgumentException(message);
        }

        /// <summary>
        /// Throw ArgumentException when the condition is true
        /// </summary>
        /// <param name="condition">The condition that makes the argument invalid</param>
        public static void ThrowArgumentExceptionIf(bool condition)
        {
            if (condition) throw new ArgumentException();
        }
    }
}
