using System;

namespace SOLVINIX.Web
{
    /// <summary>
    /// Holds the source text and one cursor. Every scan moves this cursor, and callers restore
    /// saved values to back out of a failed match.
    /// </summary>
    internal abstract class HtmlLexer
    {
        protected string content;
        protected int cursor = 0;

        protected HtmlLexer(string content)
        {
            this.content = content;
        }

        public string Content
        {
            get { return content; }
        }

        /// <summary>
        /// Get Lexer's current cursor position
        /// </summary>
        public int Cursor
        {
            get { return cursor; }
            // No range check. Callers write back positions they saved earlier, or a parser copies
            // a child lexer's position.
            set { cursor = value; }
        }

        /// <summary>
        /// Get whether the content of lexer is over
        /// </summary>
        public bool EOC
        {
            get { return cursor >= this.content.Length; }
        }

        /// <summary>
        /// Remark check position for check.
        /// </summary>
        /// <returns>Current Lexer's position</returns>
        public int BeginCheck()
        {
            // Pair this with CommitCheck: save the position, try a match, then restore it unless
            // the match succeeded.
            return this.cursor;
        }

        /// <summary>
        /// Commit tag matcher
        /// </summary>
        /// <param name="commit">Commit result</param>
        /// <param name="savedCursor">The cursor saved when calling BeginCheck</param>
        /// <returns>Commit result</returns>
        public bool CommitCheck(bool commit, int savedCursor)
        {
            // The commit flag is returned as is, so the whole try-and-rewind can sit inside one
            // condition.
            if (!commit)
                this.cursor = savedCursor;

            return commit;
        }

        /// <summary>
        /// Get the content from the specified begin position, to current cursor.
        /// </summary>
        /// <param name="begin">Begin position</param>
        /// <returns>content section</returns>
        public string GetContent(int begin)
        {
            return this.content.Substring(begin, this.cursor - begin);
        }

        /// <summary>
        /// Look ahead for next characters
        /// </summary>
        /// <param name="offset">look ahead character offset from current cursor position.</param>
        protected char L(int offset)
        {
            // No bounds check. Callers first ensure enough input with EOC or ValidLength.
            return this.content[cursor + offset];
        }

        /// <summary>
        /// 返回未处理内容的长度
        /// </summary>
        protected int ValidContentLength
        {
            get { return content.Length - cursor; }
        }

        /// <summary>
        /// 获取光标当前位置的字符，并前进一个词素
        /// </summary>
        /// <returns>当前光标位置的字符</returns>
        protected char Read()
        {
            return content[cursor++];
        }

        protected bool MoveCursor(bool condition, int step)
        {
            if (condition)
                cursor = Math.Min(content.Length, cursor + step);
            return condition;
        }

        /// <summary>
        /// 检查指定的字符串是否在光标位置，但不进行光标移动
        /// </summary>
        /// <param name="text">指定的字符串</param>
        /// <returns>如果检查成功，返回true，否则返回false</returns>
        protected bool CheckInsensitive(string text)
        {
            if (!ValidLength(text.Length)) return false;

            // The search is limited to text.Length characters, so it matches only at the cursor
            // itself, ignoring case in the invariant culture.
            return content.IndexOf(text, cursor, text.Length, StringComparison.InvariantCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// 检查是否返回合法长度，也就是说当前光标位置尚没有到达末尾
        /// </summary>
        /// <returns>合法的长度应该是使得、提出或是检查有效的文本成为可能的长度，如果判断通过，返回true，否则返回false</returns>
        protected bool ValidLength(int requiredLength)
        {
            // True when at least requiredLength unread characters remain. With a length of 10 and
            // the cursor at 8, ValidLength(2) is true and ValidLength(3) is false.
            return !EOC && !(ValidContentLength < requiredLength);
        }
    }
}
