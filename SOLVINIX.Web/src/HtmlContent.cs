namespace SOLVINIX.Web
{
    /// <summary>
    /// Defines the base class of HTML content
    /// </summary>
    public abstract class HtmlContent
    {
        /// <summary>
        /// The original text of the HTML content
        /// </summary>
        protected string OriginalText { get; private set; }

        /// <summary>
        /// Create a new instance of HTML content object
        /// </summary>
        /// <param name="originalText">The original text of the HTML content. It is the same as ToString() returned value.</param>
        protected HtmlContent(string originalText)
        {
            // The exact slice of source this content came from. Joining the ToString results of
            // consecutive contents gives back the input.
            this.OriginalText = originalText;
        }

        /// <returns>A string that represent the HtmlContent object</returns>
        public override string ToString()
        {
            return this.OriginalText;
        }
    }
}
