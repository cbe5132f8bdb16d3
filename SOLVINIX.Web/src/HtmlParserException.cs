using System;

namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML Parser Exception. 
    /// </summary>
    public sealed class HtmlParserException : Exception
    {
        /// <summary>
        /// Upper limit on the source sample stored with the error.
        /// </summary>
        private const int TextSampleLength = 64;

        /// <summary>
        /// The position of error
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// A sample of the content at the error position
        /// </summary>
        public string UnknownContent { get; private set; }

        /// <summary>
        /// Create new instance of HtmlParserException
        /// </summary>
        /// <param name="message">The exception message</param>
        /// <param name="position">Error position</param>
        /// <param name="unknownContent">The content that cannot be parsed.</param>
        public HtmlParserException(string message, int position, string unknownContent)
            : base(message)
        {
            // position must lie between 0 and the content length. With a length of 100 and a
            // position of 80 the sample holds 20 characters; at the very end it is empty.
            this.UnknownContent = unknownContent.Substring(position, Math.Min(TextSampleLength, unknownContent.Length - position));
            this.Position = position;
        }

        /// <summary>
        /// Exception message
        /// </summary>
        public override string Message
        {
            get
            {
                // The position and the sample are added after the base message, with the sample on
                // its own line.
                return base.Message + ", at " + Position + ":\r\n" + UnknownContent;
            }
        }
    }
}
