using System;
using System.Diagnostics;

namespace SOLVINIX.Web
{
    /// <remarks>
    /// HTML parser that can be used to parse a HTML page into matched block.
    /// </remarks>
    public sealed class HtmlParser
    {
        /// <summary>
        /// The lexer's cursor is the single read position. The legacy parser and any script parser
        /// created later all advance this same cursor.
        /// </summary>
        private HtmlLegacyLexer lexer = null;
        private IHtmlParser parser = null;
        /// <summary>
        /// Names of open tags seen so far. GrabCurrentTag compares its depth against a saved depth
        /// to tell whose close tag has just been read.
        /// </summary>
        private HtmlTagStack tagStack = new HtmlTagStack();
        private HtmlContent currentContent = null;

        /// <summary>
        /// Create a new HTML parser
        /// </summary>
        /// <param name="htmlContent">The content of the HTML web page</param>
        public HtmlParser(string htmlContent)
        {
            CodeValidator.ArgumentValidIf(htmlContent != null);

            lexer = new HtmlLegacyLexer(htmlContent);
            parser = new HtmlLegacyParser(lexer);
        }

        /// <summary>
        /// Current HTML web page's content
        /// </summary>
        public HtmlContent CurrentContent
        {
            get { return currentContent; }
        }

        /// <summary>
        /// Get whether the parse process is end
        /// </summary>
        public bool EndOfContent
        {
            // True once the shared cursor reaches the end of the input, whichever parser moved it
            // there.
            get { return lexer.EOC; }
        }

        /// <summary>
        /// Move the HTML page parse process to the specific tag, it should be a tag head.
        /// </summary>
        /// <param name="tagName">The tag name to check</param>
        /// <remarks>You'd better to call CurrentContent to get the content. Don't call FetchNextContent() to fetch the content check the tag name.</remarks>
        /// <returns>Whether we find the tag</returns>
        public bool MoveToTag(string tagName)
        {
            // The name comparison goes through HtmlTagName, so it ignores case. On false,
            // CurrentContent is left at the last content fetched.
            while (MoveToHeadTag())
            {
                var head = (HtmlContentHeadTag) CurrentContent;
                if (head.TagName == tagName) return true;
            }

            return false;
        }

        /// <summary>
        /// Move the HTML page parse process to the next head tag
        /// </summary>
        /// <returns>Whether we find the head tag</returns>
        /// <remarks>You'd better to call CurrentContent to get the content. Don't call FetchNextContent() to fetch the content check the tag name.</remarks>
        public bool MoveToHeadTag()
        {
            // Text and close tags are read and discarded until a head tag appears or the input
            // ends.
            while (!EndOfContent)
            {
                var head = FetchNextContent() as HtmlContentHeadTag;
                if (head != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Grab the head tag, its all child contents and tail tag for the current tag into a HtmlContentBlock object. 
        /// </summary>
        /// <param name="hasMatch">Whether we find the match tail tag of current head tag</param>
        /// <returns>The matched HtmlContentBlock object</returns>
        public HtmlContentBlock GrabCurrentTag(out bool hasMatch)
        {
            if (EndOfContent && !(CurrentContent is HtmlContentHeadTag)) throw new InvalidOperationException("The content is end.");
            // Kept only to report where the block began if it is never closed.
            var savedCursor = lexer.Cursor;

            // CurrentContent must be a head tag, normally positioned there by MoveToTag or
            // MoveToHeadTag.
            var block = new HtmlContentBlock(CurrentContent as HtmlContentHeadTag);
            // This depth includes the block's own open tag. Reading its own close tag drops the
            // depth to exactly one less.
            var saveTagStackSize = tagStack.Count;
            Debug.Assert(saveTagStackSize > 0);

            // A head tag that is already closed makes an empty, closed block, and the loop does
            // not run.
            while (!EndOfContent && !block.IsClosed)
            {
                var needMoveUpper = false;

                //Fetch next content and check the type
                var content = FetchNextContent();
                var text = content as HtmlContentText;

                if (text != null) //Text content
                {
                    block.Add(text);
                }
                else
                {
                    // The depth fell below the saved depth, so a close tag removed this block's
                    // entry or an ancestor's.
                    if (tagStack.Count < saveTagStackSize)
                    {
                        //We don't find the tail tag of current block.
                        needMoveUpper = true;
                    }
                    else
                    {
                        //The current content is a new tag
                        if (CurrentContent is HtmlContentCloseTag)
                        {
                            // A close tag that left the depth unchanged matched no open name. It
                            // is dropped and does not appear in the block.
                            Debug.WriteLine("Unmatched close tag found!");
                            continue;
                        }

                        bool innerHasMatch;
                        // Every head tag met here is grabbed recursively as a nested block.
                        var innerTag = GrabCurrentTag(out innerHasMatch);
                        block.Add(innerTag);

                        if (!innerHasMatch)
                        {
                            //Actually it is not our tag, don't do add it. Move it back to parent block.
                            innerTag.MoveInnerBlockTo(block);
                            // The inner block found no close tag, so its children are flattened
                            // into this block. If it stopped on a close tag, that tag belongs to
                            // this block or an ancestor and must be judged here.
                            needMoveUpper = CurrentContent is HtmlContentCloseTag;
                        }
                    }

                    if (needMoveUpper)
                    {
                        // Exactly one level gone means the close tag is this block's own. A deeper
                        // drop belongs to an ancestor, so this block is force-closed and reported
                        // unmatched, letting the caller handle the tag.
                        if (tagStack.Count == saveTagStackSize - 1)
                        {
                            block.Close((HtmlContentCloseTag)CurrentContent);
                        }
                        else
                        {
                            hasMatch = false;
                            block.ForceClose();
                            return block;
                        }
                    }
                }
            }

            // The input ended before the block's close tag appeared.
            if (!block.IsClosed) throw new HtmlParserException("Incomplete tag block!", savedCursor, lexer.Content);

            hasMatch = true;
            return block;
        }

        /// <summary>
        /// Fetch the next content from the HTML page
        /// </summary>
        /// <returns>The content fetched</returns>
        public HtmlContent FetchNextContent()
        {
            // Right after a script head tag, the body is read raw by the script parser instead of
            // being tokenised as HTML. The tag stack is not touched because the body is a single
            // text.
            if (IsScriptTag(CurrentContent as HtmlContentHeadTag))
            {
                currentContent = GetScriptContent();
            }
            else
            {
                currentContent = parser.GetNextContent();
                SyncCurrentContentWithTagStack();
            }

            return currentContent;
        }

        private static bool IsScriptTag(HtmlContentHeadTag tag)
        {
            return tag != null && tag.TagName == "script";
        }

        private HtmlContentText GetScriptContent()
        {
            var head = (HtmlContentHeadTag)currentContent;
            // A self-closed script tag has no body. Empty text is returned and the cursor does not
            // move.
            if (head.IsClosed) return new HtmlContentText(string.Empty);

            var language = head.Attributes["language"];
            // A missing or blank language means javascript. The check below is a case-insensitive
            // prefix match, so "JavaScript1.2" passes; any other language throws.
            if (language == null || language.Trim() == string.Empty) language = "javascript";
            else language = language.Trim();

            IHtmlParser jscriptParser = null;

            if (language.StartsWith("javascript", StringComparison.InvariantCultureIgnoreCase))
            {
                jscriptParser = new HtmlJScriptContentParser(lexer);
            }
            else
            {
                throw new NotSupportedException(language + " script is not yet supported.");
            }

            return (HtmlContentText)jscriptParser.GetNextContent();
        }

        private void SyncCurrentContentWithTagStack()
        {
            var openTag = currentContent as HtmlContentOpenTag;

            if (openTag != null)
            {
                // Only open tags are pushed; text and other tag kinds leave the stack alone.
                tagStack.Push(openTag.TagName);
            }
            else
            {
                var closeTag = currentContent as HtmlContentCloseTag;
                if (closeTag != null)
                {
                    if (tagStack.Count > 0)
                    {
                        // The most recent entry with the same name is removed along with
                        // everything above it, so unclosed inner tags close implicitly. For
                        // example, stack [html, body, div, p] with "</div>" becomes [html, body].
                        // A name not on the stack leaves it unchanged.
                        int pos = tagStack.LastIndexOf(closeTag.TagName);
                        if (pos != HtmlTagStack.NPos)
                            tagStack.RemoveFrom(pos);
                    }
                }
            }
        }
    }
}
