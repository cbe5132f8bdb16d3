/*
 * Holds the names of currently open tags as a stack over a list that is never shrunk. Popping only
 * lowers stackPointer, and later pushes overwrite the stale slots.
 */
using System.Collections.Generic;

namespace SOLVINIX.Web
{
    internal sealed class HtmlTagStack
    {
        List<HtmlTagName> stack = new List<HtmlTagName>();
        int stackPointer = -1;

        public const int NPos = -1;

        public int Count
        {
            get { return stackPointer + 1; }
        }

        public void Push(HtmlTagName tagName)
        {
            ++stackPointer;
            if (stackPointer < stack.Count)
                stack[stackPointer] = tagName;
            else
                stack.Add(tagName);
        }

        public void RemoveFrom(int pointer)
        {
            // RemoveFrom drops the given entry and all above it: with [html, body, div],
            // RemoveFrom(1) leaves [html]. An index above the top is ignored.
            if (pointer > stackPointer) return;
            CodeValidator.ArgumentValidIf(pointer >= 0);
            stackPointer = pointer - 1;
        }

        public int LastIndexOf(HtmlTagName tagName)
        {
            var pointer = stackPointer;

            while (pointer >= 0)
            {
                if (stack[pointer] == tagName) break;
                pointer--;
            }

            return pointer;
        }
    }
}
