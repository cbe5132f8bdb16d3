using System;

namespace SOLVINIX.Web
{
    /// <summary>
    /// Lexer for parse Html content.
    /// </summary>
    internal sealed class HtmlLegacyLexer : HtmlLexer
    {
        private const char OpenTag = '<';
        private const char CloseTag = '>';
        private const char CloseElementSign = '/';

        public HtmlLegacyLexer(string content)
            : base(content)
        {
        }

        /// <summary>
        /// Get begin open tag. If the method return false, current cursor in the Lexer is not changed.
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <returns>Whether we got a begin open tag.</returns>
        public bool GetBeginOpenTag(out string tagName)
        {
            int savedCursor = cursor;
            // Whitespace before '<' is accepted. When a tag is tried first, that whitespace
            // becomes part of the tag's original text.
            SkipWhiteSpaces();
            
            // Read consumes the '<'. Any failure is undone by the rewind below.
            if (EOC || Read() != OpenTag)
            {
            }
            else if (GetTagName(out tagName)) 
                return true;

            tagName = null;
            cursor = savedCursor;
            return false;
        }

        /// <summary>
        /// Get begin close tag. If the method return false, current cursor in the Lexer is not changed.
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <returns>Whether we got a begin close tag.</returns>
        public bool GetBeginCloseTag(out string tagName)
        {
            int savedCursor = cursor;
            // "</" must be at the cursor itself, with no whitespace before or inside it.
            if (!ValidLength(2) || L(0) != OpenTag || L(1) != CloseElementSign)
            {
            }
            else
            {
                cursor += 2;
                if (GetTagName(out tagName)) return true;
            }
            
            cursor = savedCursor;
            tagName = null;
            return false;
        }

        /// <summary>
        /// Get any text inclued in quotes
        /// </summary>
        /// <param name="text">The string inclued in the quotes</param>
        /// <returns>Whether the method get quote text specified by the arguments</returns>
        public bool GetQuoteText(out string text)
        {
            if (EOC)
            {
                text = null;
                return false;
            }

            int savedPosition = cursor;
            char quoteChar = L(0);
            
            if (quoteChar == '\'' || quoteChar == '"')
            {
                // The returned text excludes the quotes. An unterminated quote runs to the end,
                // and the cursor then sits one past the end, which still counts as end of content.
                int anchorPosition = cursor = cursor + 1;
                while (!EOC && CurrentChar != quoteChar) cursor++;
                text = GetContent(anchorPosition);
                cursor++;

                return true;
            }

            text = null;
            cursor = savedPosition;
            return false;
        }

        /// <summary>
        /// Get a single word separated by white spaces or '>'
        /// </summary>
        /// <param name="text">The output word</param>
        /// <returns>Return the word or an empty string</returns>
        public bool GetSingleCompromiseWord(out string text)
        {
            int anchorPosition = cursor;
            while (!EOC && L(0) != '<' && L(0) != '>' && !char.IsWhiteSpace(L(0))) cursor++;
            text = cursor == anchorPosition ? string.Empty : GetContent(anchorPosition); 
            return true;
        }

        /// <summary>
        /// Get normal text. Normal text is any text outside the tag.
        /// </summary>
        /// <param name="content">The normal text found.</param>
        /// <returns>Whether the method get normal text specified by the arguments</returns>
        public bool GetNormalText(out string content)
        {
            int anchorPosition = cursor;
            int initialPosition;
            string temp;

            while (!EOC)
            {
                // A '<' ends the text only when a tag name follows, as in "<p" or "</p", so "a <
                // b" stays in the text. The cursor is put back because the checks consume the tag
                // start.
                if (L(0) == '<')
                {
                    initialPosition = cursor;
                    if (GetBeginOpenTag(out temp) || GetBeginCloseTag(out temp))
                    {
                        cursor = initialPosition;
                        break;
                    }
                }

                cursor++;
            }

            // Returns false only when the cursor was already at the end or on a tag start.
            bool resultExist = anchorPosition < cursor;
            content = resultExist ? GetContent(anchorPosition) : null;

            return resultExist;
        }

        /// <summary>
        /// 使用分析器的当前位置开始查找标记名
        /// </summary>
        /// <param name="tagName">保存找到的标记名</param>
        /// <returns>如果找到了标记，则返回true，否则返回false</returns>
        public bool GetTagName(out string tagName)
        {
            int savedCursor = cursor;

            // A name must start with an ASCII letter and may continue with letters, digits, '_',
            // '.', ':' or '-', as in "xml:lang" or "data-id".
            if (EOC || !IsTagChar(L(0)))
            {
            }
            else
            {
                char currentChar;
                cursor++;

                while (!EOC)
                {
                    currentChar = L(0);
                    if (IsTagChar(currentChar) || char.IsDigit(currentChar) || currentChar == '_' || currentChar == '.' || currentChar == ':' || currentChar == '-') cursor++;
                    else break;
                }

                tagName = GetContent(savedCursor);
                return true;
            }

            tagName = null;
            cursor = savedCursor;
            return false;
        }

        public bool SkipEqualSign()
        {
            if (EOC || CurrentChar != '=')
                return false;

            cursor++;
            return true;
        }

        /// <summary>
        /// Skip the complete end open tag like "/>"
        /// </summary>
        /// <returns>Return whether the "/>" is found at this time.</returns>
        public bool SkipCompleteEndOpenTag()
        {
            int savedPosition = cursor;
            SkipWhiteSpaces();
            // Whitespace may come before "/>" but not between its two characters. Both reads
            // consume, so the position is restored on failure.
            if (ValidLength (2) && Read () == CloseElementSign && Read () == CloseTag) return true;
            cursor = savedPosition;
            return false;
        }

        /// <summary>
        /// Skip the white spaces and the end of open tag
        /// </summary>
        /// <returns>Whether we find '>' and the other characters are white spaces</returns>
        public bool SkipEndTag()
        {
            // The skipped whitespace stays consumed even if no '>' follows. Callers rewind to
            // their own saved position.
            SkipWhiteSpaces();

            if (EOC || L(0) != CloseTag)
                return false;

            cursor++;
            return true;
        }

        /// <summary>
        /// Move the cursor to the next available position skipping the white spaces.
        /// </summary>
        public void SkipWhiteSpaces()
        {
            while (!EOC && Char.IsWhiteSpace(content, cursor)) cursor++;
        }

        internal bool IsOpenTag()
        {
            return !EOC && L(0) == OpenTag;
        }

        private char CurrentChar
        {
            get { return content[cursor]; }
        }

        /// <summary>
        /// 该字符是否是有效的标记字符，也就是ALSII字符
        /// </summary>
        private bool IsTagChar(char c)
        {
            // ASCII letters only; other letters do not start or continue a tag name.
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'); 
        }
    }
}
