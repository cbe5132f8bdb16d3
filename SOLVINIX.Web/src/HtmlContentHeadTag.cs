namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML tag chontent that could have attributes
    /// </summary>
    public abstract class HtmlContentHeadTag : HtmlContentTag
    {
        /// <summary>
        /// Tag attributes
        /// </summary>
        public HtmlAttributeCollection Attributes { get; private set; }

        /// <summary>
        /// Create a HTML content head tag object.
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        /// <param name="tagName">The name of the HTML tag</param>
        /// <param name="attributes">The attributes of the HTML tag</param>
        /// <param name="isCloseTag">Whether the tag content is completed</param>
        protected HtmlContentHeadTag(string originalText, string tagName, HtmlAttributeCollection attributes, bool isCloseTag)
            : base(originalText, tagName, isCloseTag)
        {
            // May be null for a subclass. HtmlContentBlock substitutes an empty collection when
            // the head tag has none.
            this.Attributes = attributes;
        }
    }
}
