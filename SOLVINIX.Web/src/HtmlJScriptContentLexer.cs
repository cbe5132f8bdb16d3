namespace SOLVINIX.Web
{
    //Unfinished lexer. It does not fielter out all white spaces.
    internal sealed class HtmlJScriptContentLexer : HtmlLexer
    {
        /// <summary>
        /// A script ends at the first "&lt;/script" in any case that lies outside quotes and
        /// comments. The closing '&gt;' is left for the HTML lexer.
        /// </summary>
        private const string EndScript = "</script";

        public HtmlJScriptContentLexer(HtmlLexer lexer)
            : base(lexer.Content)
        {
            // Starts at the parent's position. The parent moves only when the script parser copies
            // the position back.
            this.cursor = lexer.Cursor;
        }

        /// <summary>
        /// Check if the line comment sign appears
        /// </summary>
        /// <returns>Whether the line comment sign appear on current cursor position</returns>
        public bool IsBeginLineComment()
        {
            // The two-character marker is consumed only when it matches.
            return MoveCursor(ValidLength(2) && L(0) == '/' && L(1) == '/', 2);
        }

        /// <summary>
        /// Check if the open block comment sign appears
        /// </summary>
        /// <returns>Whether the open block comment sign appear on current cursor position</returns>
        public bool IsBeginBlockComment()
        {
            return MoveCursor(ValidLength(2) && L(0) == '/' && L(1) == '*', 2);
        }

        /// <summary>
        /// Check whether we find end script block.
        /// </summary>
        /// <returns>Whether we find the close script block sign appears on current cursor</returns>
        public bool IsEndScript()
        {
            return MoveCursor(CheckInsensitive(EndScript), EndScript.Length);
        }

        public bool GetContentLine(out string content)
        {
            int savedPosition = cursor;
            int validLength = ValidContentLength;

            while (validLength > 0 && Read() != '\n') validLength--;

            if (savedPosition == cursor)
                content = string.Empty;
            else
                content = GetContent(savedPosition);

            return true;
        }

        public bool GetBlockCommentText(out string content)
        {
            int savedPosition = cursor;
            int validLength = ValidContentLength;

            // Actually here we do not consider the string since the string
            // can not put a block comment mark.
            while (validLength >= 2 && (L(0) != '*' || L(1) != '/'))
            {
                validLength--;
                cursor++;
            }

            //Not close block comment
            if (validLength < 2) cursor += validLength;

            content = GetContent(savedPosition);
            // Steps over the closing "*/", so in "/*a*//*b*/" its '/' does not start a line comment.
            if (validLength >= 2) cursor += 2;

            return true;
        }

        public bool GetQuoteText(out string content)
        {
            // At the end of the input there is no quote, so an unclosed body is reported as
            // unrecognized.
            char quotSign = EOC ? '\0' : L(0);

            if (quotSign != '"' && quotSign != '\'')
            {
                content = null;
                return false;
            }

            int savedPosition = cursor = cursor + 1;
            int validLength = ValidContentLength;

            while (validLength > 0 && L(0) != quotSign)
            {
                // A backslash skips the next character, so in 'it\'s' the escaped quote does not
                // end the string.
                if (validLength >= 2 && L(0) == '\\')
                {
                    cursor++;
                    validLength--;
                }

                cursor++;
                validLength--;
            }

            content = GetContent(savedPosition);
            // Steps over the closing quote when there is one. An unterminated string runs to the
            // end.
            if (!EOC) cursor++;

            return true;
        }

        public bool GetText(out string content)
        {
            int savedPosition = cursor;
            int endContent = cursor;

            while (!EOC)
            {
                char ch = L(0);

                if (ch == '\'' || ch == '"')
                {
                    break;
                }

                // A successful marker check moves the cursor, but the reset to endContent below
                // leaves the marker for the reader that handles it.
                if (ch == '/' && (IsBeginLineComment() || IsBeginBlockComment()))
                {
                    break;
                }

                if (ch == '<' && IsEndScript())
                {
                    break;
                }

                endContent = cursor = cursor + 1;
            }

            cursor = endContent;

            // Nothing was read when the cursor is already on a quote, a comment start or the end
            // marker.
            if (savedPosition == cursor)
            {
                content = null;
                return false;
            }
            else
            {
                content = GetContent(savedPosition);
                return true;
            }
        }
    }
}
