namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML tag content
    /// </summary>
    public abstract class HtmlContentTag : HtmlContent
    {
        /// <summary>
        /// Tag name
        /// </summary>
        public HtmlTagName TagName { get; private set; }

        /// <summary>
        /// Whether the tag content is completed(HtmlContentCompleteTag is always closed.)
        /// </summary>
        public bool IsClosed { get; protected internal set; }

        /// <summary>
        /// Create a new instance of Html tag content
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        /// <param name="tagName">The name of the HTML tag</param>
        /// <param name="isCloseTag">Whether the tag content is completed</param>
        protected HtmlContentTag(string originalText, string tagName, bool isCloseTag)
            : base(originalText)
        {
            // The name is wrapped so that comparisons against strings ignore case.
            this.TagName = new HtmlTagName(tagName);
            // True at creation means no separate close tag is expected. A block sets this later
            // when it closes.
            this.IsClosed = isCloseTag;
        }

        /// <summary>
        /// Check the tag name match
        /// </summary>
        /// <param name="tagName">The tag name to check</param>
        /// <returns>Whether we match the tag name</returns>
        public bool IsTagName(string tagName)
        {
            // string.Compare with ignoreCase true, which uses the current culture.
            return string.Compare(tagName, this.TagName, true) == 0;
        }
    }
}
