namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML close tag like "&lt;/div&gt;". It is always closed.
    /// </summary>
    public sealed class HtmlContentCloseTag : HtmlContentTag
    {
        /// <summary>
        /// Create a HTML close tag object.
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        /// <param name="tagName">The name of the HTML tag</param>
        public HtmlContentCloseTag(string originalText, string tagName)
            : base(originalText, tagName, true)
        {
        }
    }
}
