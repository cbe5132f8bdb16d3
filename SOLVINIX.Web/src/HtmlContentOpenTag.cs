namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML open tag like "&lt;div&gt;", which expects a close tag
    /// </summary>
    public sealed class HtmlContentOpenTag : HtmlContentHeadTag
    {
        /// <summary>
        /// Create a HTML open tag object.
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        /// <param name="tagName">The name of the HTML tag</param>
        /// <param name="attributes">The attributes of the HTML tag</param>
        public HtmlContentOpenTag(string originalText, string tagName, HtmlAttributeCollection attributes)
            : base(originalText, tagName, attributes, false)
        {
        }
    }
}
