/*
 * Reads the body of a script element as one text item. A private script lexer starts at the parent
 * lexer's cursor and consumes comments, quoted strings and plain text until a case-insensitive
 * "</script" is seen, then passes its cursor back to the parent lexer. Each piece is tried inside
 * a BeginCheck/CommitCheck pair, so a failed try leaves the cursor where it was. The returned text
 * is cut straight from the source between the start and end positions; the buffer of pieces does
 * not shape it.
 */
using System.Text;

namespace SOLVINIX.Web
{
    internal sealed class HtmlJScriptContentParser : IHtmlParser
    {
        private HtmlLexer parentLexer;
        private HtmlJScriptContentLexer lexer;
        /// <summary>
        /// Source position where the script body begins; the returned text starts here.
        /// </summary>
        private int startParseLocation;

        public HtmlJScriptContentParser(HtmlLexer lexer)
        {
            parentLexer = lexer;
            this.lexer = new HtmlJScriptContentLexer(lexer);
            startParseLocation = lexer.Cursor;
        }

        public HtmlContent GetNextContent()
        {
            var buffer = new StringBuilder(lexer.Content.Length - lexer.Cursor);

            while (true)
            {
                string part;
                if (GetJSContent(out part) || GetText(out part)) 
                    buffer.Append(part);
                else
                {
                    // When no piece matches, the cursor should sit on "</script". The check is
                    // rolled back so the close tag stays unread for the HTML lexer. At the end of
                    // input with no "</script", nothing matches and an HtmlParserException is
                    // thrown.
                    var savedState = lexer.BeginCheck ();
                    if (lexer.IsEndScript())
                    {
                        lexer.CommitCheck(false, savedState);
                        break;
                    }

                    throw new HtmlParserException("Unrecognized JS script!", lexer.Cursor, lexer.Content);
                }
            }

            // Passes the position back so the HTML parser resumes at the script close tag.
            parentLexer.Cursor = lexer.Cursor;

            //Do not exclude any character
            return new HtmlContentText(lexer.Content.Substring(startParseLocation, lexer.Cursor - startParseLocation));
        }

        private bool GetJSContent(out string content)
        {
            return 
                GetLineComment(out content) || 
                GetBlockComment(out content) || 
                GetQuoteText(out content);
        }

        private bool GetLineComment(out string content)
        {
            int savedState = lexer.BeginCheck();
            content = string.Empty;
            return lexer.CommitCheck(lexer.IsBeginLineComment() && lexer.GetContentLine(out content), savedState);
        }

        private bool GetBlockComment(out string content)
        {
            int savedState = lexer.BeginCheck();
            content = string.Empty;
            return lexer.CommitCheck(lexer.IsBeginBlockComment() && lexer.GetBlockCommentText(out content), savedState);
        }

        private bool GetQuoteText(out string content)
        {
            int savedState = lexer.BeginCheck();
            return lexer.CommitCheck(lexer.GetQuoteText(out content), savedState);
        }

        private bool GetText(out string content)
        {
            int savedState = lexer.BeginCheck();
            return lexer.CommitCheck(lexer.GetText(out content), savedState);
        }
    }
}
