/*
 * Turns the raw HTML in the legacy lexer into one content item per call: a self-closing tag, an
 * open tag, a close tag or a run of plain text, tried in that order. Each tag attempt saves the
 * lexer cursor and restores it on failure, so the next attempt rescans from the same spot.
 * Complete tags come before open tags because both begin alike and differ only at "/>" versus ">".
 * Attributes are read by a loop that stops at the first position that cannot start a name.
 */
using System;
using System.Diagnostics;

namespace SOLVINIX.Web
{
    internal sealed class HtmlLegacyParser : IHtmlParser
    {
        private HtmlLegacyLexer lexer = null;

        internal HtmlLegacyParser(HtmlLegacyLexer lexer)
        {
            this.lexer = lexer;
        }

        public HtmlContent GetNextContent()
        {
            // Callers must check for end of input first; calling past it throws instead of
            // returning null.
            if (lexer.EOC) throw new InvalidOperationException("No more content.");

            HtmlContent ret;

            if (GetHtmlCompleteTag(out ret) ||
                GetHtmlOpenTag(out ret) ||
                GetHtmlCloseTag(out ret) ||
                GetNormalText(out ret))

                return ret;

            // Normal text fails only when the cursor is on a '<' that starts a tag none of the tag
            // readers could finish. For example, with "<a href=x" and no closing '>', the open tag
            // begins but neither "/>" nor ">" follows.
            Debug.Assert(lexer.IsOpenTag(), "There's another problem other than Tag parsing here!");
            throw new HtmlParserException("Unrecognized HTML grammar!", lexer.Cursor, lexer.Content);
        }

        private bool GetHtmlCompleteTag(out HtmlContent content)
        {
            int savedPostion = lexer.Cursor;
            string tagName;

            if (lexer.GetBeginOpenTag(out tagName))
            {
                HtmlAttributeCollection attributes = GetAttributes();
                if (lexer.SkipCompleteEndOpenTag())
                {
                    // The stored text runs from the saved cursor, so any whitespace skipped before
                    // '<' is kept along with the tag through "/>".
                    content = new HtmlContentCompleteTag(lexer.GetContent(savedPostion), tagName, attributes);
                    return true;
                }
            }

            lexer.Cursor = savedPostion;
            content = null;
            return false;
        }

        private bool GetHtmlOpenTag(out HtmlContent content)
        {
            int savedPostion = lexer.Cursor;
            string tagName;

            if (lexer.GetBeginOpenTag(out tagName))
            {
                HtmlAttributeCollection attributes = GetAttributes();
                if (lexer.SkipEndTag())
                {
                    content = new HtmlContentOpenTag(lexer.GetContent(savedPostion), tagName, attributes);
                    return true;
                }
            }

            lexer.Cursor = savedPostion;
            content = null;
            return false;
        }

        private bool GetHtmlCloseTag(out HtmlContent content)
        {
            int savedPostion = lexer.Cursor;
            string tagName;

            if (lexer.GetBeginCloseTag(out tagName) && lexer.SkipEndTag())
            {
                content = new HtmlContentCloseTag(lexer.GetContent(savedPostion), tagName);
                return true;
            }
            else
            {
                lexer.Cursor = savedPostion;
                content = null;
                return false;
            }
        }

        private bool GetNormalText(out HtmlContent content)
        {
            string normalText;
            bool gotNormalText = lexer.GetNormalText(out normalText);
            content = gotNormalText ? new HtmlContentText(normalText) : null;
            return gotNormalText;
        }

        private HtmlAttributeCollection GetAttributes()
        {
            var attributes = new HtmlAttributeCollection();
            while (true)
            {
                int savedPosition = lexer.Cursor;
                lexer.SkipWhiteSpaces();
                string attributeName;

                if (!lexer.GetTagName(out attributeName))
                {
                    lexer.Cursor = savedPosition;
                    break;
                }

                // An attribute with no '=', such as "checked", gets an empty value.
                string attributeValue = string.Empty;
                if (lexer.SkipEqualSign())
                {
                    lexer.SkipWhiteSpaces();
                    attributeValue = GetAttributeValue();
                }

                attributes.Add(attributeName, attributeValue);
            }

            return attributes;
        }

        private string GetAttributeValue()
        {
            string attributeValue;
            // A quoted value comes back without its quotes. Otherwise the word up to whitespace,
            // '<' or '>' is taken, and it may be empty, as in "a= >".
            if (lexer.GetQuoteText(out attributeValue) || lexer.GetSingleCompromiseWord(out attributeValue))
                return attributeValue;
            return string.Empty;
        }
    }
}
