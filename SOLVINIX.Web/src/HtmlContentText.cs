namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML text content, everything outside the tags
    /// </summary>
    public sealed class HtmlContentText : HtmlContent
    {
        /// <summary>
        /// Create a HTML text content object.
        /// </summary>
        /// <param name="text">The text. It is the same as ToString() returned value.</param>
        public HtmlContentText(string text)
            : base(text)
        {
        }
    }
}
