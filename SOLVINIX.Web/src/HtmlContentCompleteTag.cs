namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML self-closed tag like "&lt;br/&gt;". It is always closed.
    /// </summary>
    public sealed class HtmlContentCompleteTag : HtmlContentHeadTag
    {
        /// <summary>
        /// Create a HTML complete tag object.
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        /// <param name="tagName">The name of the HTML tag</param>
        /// <param name="attributes">The attributes of the HTML tag</param>
        public HtmlContentCompleteTag(string originalText, string tagName, HtmlAttributeCollection attributes)
            : base(originalText, tagName, attributes, true)
        {
        }
    }
}
