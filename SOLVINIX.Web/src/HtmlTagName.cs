using SOLVINIX;

namespace SOLVINIX.Web
{
    /// <summary>
    /// A value type that issue HTML tag name. It is always case insensitive.
    /// </summary>
    public struct HtmlTagName
    {
        private string tagName;

        /// <summary>
        /// Initiate a tag name
        /// </summary>
        /// <param name="tagName">The HTML tag name. You should not use the char '>', '<' or '/' in it.</param>
        public HtmlTagName(string tagName)
        {
            // Only the parameterless default value can hold a null name.
            CodeValidator.ArgumentValidIf(tagName != null);
            this.tagName = tagName;
        }

        /// <summary>
        /// Compare two tag name is equal
        /// </summary>
        /// <param name="lhs">The left hand side operand the the HTML tag name.</param>
        /// <param name="rhs">The right hand side operand of the HTML tag name</param>
        /// <returns>Whether we are equal.</returns>
        public static bool operator ==(HtmlTagName lhs, string rhs)
        {
            // Case-insensitive comparison in the current culture. This overload is also used for
            // two HtmlTagName operands, with the right one converted to string.
            return string.Compare(lhs.tagName, rhs, true) == 0;
        }

        /// <summary>
        /// Compare two tag name is not equal
        /// </summary>
        /// <param name="lhs">The left hand side operand the the HTML tag name.</param>
        /// <param name="rhs">The right hand side operand of the HTML tag name.</param>
        /// <returns>Whether we are not equal</returns>
        public static bool operator !=(HtmlTagName lhs, string rhs)
        {
            return string.Compare(lhs.tagName, rhs, true) != 0;
        }

        /// <summary>
        /// Convert the HtmlTagName to string
        /// </summary>
        /// <param name="name">The HTML tag name that issued by HtmlTagName</param>
        /// <returns>The string of the name</returns>
        public static implicit operator string(HtmlTagName name)
        {
            // Lets a tag name be passed wherever a string is expected, as in IsTagName and the
            // operators above.
            return name.tagName;
        }

        public override bool Equals(object obj)
        {
            // Only a boxed HtmlTagName can be equal. Equals("div") is false even when == "div"
            // holds.
            var other = obj as HtmlTagName?;
            if (other.HasValue)
                return this == (string)other.Value;
            return false;
        }

        public override int GetHashCode()
        {
            return System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(tagName);
        }

        /// <returns>The string of the HTML tag name</returns>
        public override string ToString()
        {
            return tagName;
        }
    }
}
