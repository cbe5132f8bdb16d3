using System;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using C5;
using System.Linq;
using SOLVINIX.Collections.Extensions;

namespace SOLVINIX.Web
{
    /// <summary>
    /// A block of matched open/close tag and its inner contents. 
    /// It is a head tag but it is marked as closed even if no close tag is found in the source html 
    /// in order to prevent content missing. For example, Microsoft Word can generate an incompleted 
    /// tree of tags that does not have &lt;/div&gt; in an HTML file.
    /// </summary>
    /// <remarks>
    /// The block is initiated with solo HtmlContentHeadTag object. Then we call Add(HtmlContent) to 
    /// append inner html contents and call Close() to close it.
    /// </remarks>
    public class HtmlContentBlock : HtmlContentHeadTag, IEnumerable<HtmlContent>
    {
        /// <summary>
        /// A parent block together with the index of one of its children. InnerBlock is valid only
        /// when that child is a block.
        /// </summary>
        private struct BlockInfo
        {
            public HtmlContentBlock Block;
            public int Index;

            public HtmlContentBlock InnerBlock
            {
                get { return (HtmlContentBlock)Block[Index]; }
            }

            public BlockInfo(int index, HtmlContentBlock block)
            {
                Block = block;
                Index = index;
            }
        }

        private ArrayList<HtmlContent> content = new ArrayList<HtmlContent>();
        /// <summary>
        /// The source text of the head and close tags. closeTag stays null until Close or
        /// ForceClose, except for a self-closed head, where it is empty.
        /// </summary>
        private string openTag, closeTag;
        /// <summary>
        /// Cached concatenation of all parts. Every change sets it back to null so the next
        /// ToString rebuilds it.
        /// </summary>
        private string fullContent = null;

        /// <summary>
        /// Create a Html content block
        /// </summary>
        /// <param name="headTag">The open tag of the head.</param>
        public HtmlContentBlock(HtmlContentHeadTag headTag) 
            : base(string.Empty, headTag.TagName, headTag.Attributes ?? new HtmlAttributeCollection(), headTag.IsClosed)
        {
            // A block cannot serve as a head tag, because its ToString is the whole block rather
            // than the tag text.
            CodeValidator.ThrowArgumentExceptionIf(headTag is HtmlContentBlock);
            openTag = headTag.ToString();
            // A self-closed head starts out closed, so any Add on it throws.
            if (IsClosed) closeTag = string.Empty;
        }

        /// <summary>
        /// Get items count
        /// </summary>
        public int Count
        {
            get { return content.Count; }
        }

        /// <summary>
        /// Get content by index
        /// </summary>
        /// <param name="index">The index of the content need return</param>
        /// <returns>Content object</returns>
        public HtmlContent this[int index]
        {
            get { return content[index]; }
        }

        /// <summary>
        /// Get whether the HtmlContentBlock has empty content
        /// </summary>
        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        /// <summary>
        /// Add a block content to current tag block content
        /// </summary>
        public void Add(HtmlContentText text)
        {
            ThrowIfAlreadyClosed();
            content.Add(text);
            ResetRepresentText();
        }

        /// <summary>
        /// Add a block content to current tag block content
        /// </summary>
        public void Add(HtmlContentBlock block)
        {
            ThrowIfAlreadyClosed();
            content.Add(block);
            ResetRepresentText();
        }

        /// <summary>
        /// Close the tag block with the close tag that matches the head tag of the block.
        /// </summary>
        /// <param name="closeTag">The close tag of the block</param>
        public void Close(HtmlContentCloseTag closeTag)
        {
            // Names are compared ignoring case. A mismatch throws with both names in the message.
            CodeValidator.ArgumentValidIf(closeTag.TagName == TagName, closeTag.TagName + " != " + TagName);

            IsClosed = true;
            this.closeTag = closeTag.ToString();
            ResetRepresentText();
        }

        /// <summary>
        /// Force the block to close, keeps all unclosed inner blocks opening.
        /// </summary>
        public void ForceClose()
        {
            IsClosed = true;
            // The close tag is made up from the head's name, so ToString shows a "</div>" that was
            // not in the source.
            closeTag = "</" + TagName + ">";
            ResetRepresentText();
        }

        /// <summary>
        /// Find a start tag begins with specified index. This function only
        /// find one level of tags.
        /// </summary>
        public int IndexOfTag(string tagName, int startPosition)
        {
            // Only direct children that are blocks are tested. Nested blocks are not searched.
            return content.FindIndex(startPosition, item => 
                { var block = item as HtmlContentBlock; return block != null && block.TagName == tagName; });
        }

        private ArrayList<BlockInfo> BuildFindStack(System.Collections.Generic.IList<int> startPosition)
        {
            // startPosition is a path of child indices from this block; [2, 0] means this[2][0].
            // Each step must point at a block, and the path is recorded as (parent, index) pairs
            // so the last pair's InnerBlock is the start block.
            var trace = new ArrayList<BlockInfo>(64);

            if (startPosition != null && startPosition.Count > 0)
            {
                var parentBlock = this;
                foreach (int pos in startPosition)
                {
                    var childBlock = parentBlock[pos] as HtmlContentBlock;

                    if (childBlock == null)
                        throw new IndexOutOfRangeException("startPosition does not point to HTML content block.");

                    trace.Push(new BlockInfo(pos, parentBlock));
                    parentBlock = childBlock;
                }
            }

            return trace;
        }

        private bool FindTag(string tagName, ArrayList<BlockInfo> searchStack)
        {
            // The search begins inside the start block, so the start block itself is never a
            // match.
            var searchBlock = searchStack.IsEmpty ? this : searchStack.Last.InnerBlock;
            var searchPos = 0;

            while (true)
            {
                while (searchPos < searchBlock.Count)
                {
                    var searchedBlock = searchBlock[searchPos] as HtmlContentBlock;
                    if (searchedBlock == null)
                    {
                        ++searchPos;
                        continue;
                    }

                    // Pushed before the name test so the returned path includes the match itself.
                    searchStack.Push(new BlockInfo(searchPos, searchBlock));
                    if (searchedBlock.TagName == tagName) return true;

                    searchBlock = searchedBlock;
                    searchPos = 0;
                }

                if (searchStack.IsEmpty) return false;

                // Once a block is exhausted, the search resumes after it in its parent. Entries
                // from the starting path are popped as well, so later siblings of the start
                // block's ancestors are searched too. Passing a previous result as startPosition
                // therefore finds the next match in document order.
                var poppedInfo = searchStack.Pop();
                searchBlock = poppedInfo.Block;
                searchPos = poppedInfo.Index + 1;
            }
        }

        public System.Collections.Generic.IList<int> FindTag(string tagName, System.Collections.Generic.IList<int> startPosition)
        {
            var orginalTrace = BuildFindStack(startPosition);
            // Returns the index path from this block down to the match, or null when there is
            // none.
            if (FindTag(tagName, orginalTrace)) return orginalTrace.Select(blockInfo => blockInfo.Index).ToList();
            return null;
        }

        /// <summary>
        /// Move inner block to another block. After this operation, the current block does not contains any
        /// inner block. 
        /// 
        /// This method exists because when we'ree scanning the html source, we added a new tag block 
        /// into current block. However, it is actually not match, so we do need revert the changes.
        /// </summary>
        /// <param name="anotherBlock">The host block which receive the content of this block.</param>
        internal void MoveInnerBlockTo(HtmlContentBlock anotherBlock)
        {
            // The contents bypass Add, so they move unchanged. This block stays where it was added
            // in the receiver, now empty and followed by its former children.
            anotherBlock.content.AddAll(content);
            anotherBlock.ResetRepresentText();
            content.Clear();
            ResetRepresentText();
        }

        public IEnumerator<HtmlContent> GetEnumerator()
        {
            return content.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <returns>The string contains all of the tag and its inner contents</returns>
        public override string ToString()
        {
            if (fullContent == null)
                GenerateFullContent();
            return fullContent;
        }

        private void ResetRepresentText()
        {
            fullContent = null;
        }

        private void GenerateFullContent()
        {
            Debug.Assert(fullContent == null);

            // The size is only a starting capacity.
            var buffer = new StringBuilder(openTag.Length + (closeTag ?? string.Empty).Length + 1024);
            buffer.Append(openTag);
            foreach (var item in content)
                buffer.Append(item.ToString());
            buffer.Append(closeTag);

            this.fullContent = buffer.ToString();
        }

        private void ThrowIfAlreadyClosed()
        {
            if (IsClosed) throw new InvalidOperationException("Block is already closed!");
        }
    }
}
