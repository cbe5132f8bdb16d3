using System;
using System.IO;

namespace SOLVINIX.Web.Example
{
    /// <summary>
    /// Prints what HtmlParser finds in an HTML file:
    /// SOLVINIX.Web.Example.exe FILE [TAG]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: SOLVINIX.Web.Example.exe FILE [TAG]");
                return 1;
            }

            var html = File.ReadAllText(args[0]);

            // Every content, one at a time, with line breaks shown as \n.
            var parser = new HtmlParser(html);
            while (!parser.EndOfContent)
            {
                var content = parser.FetchNextContent();
                Console.WriteLine("{0,-22} {1}", content.GetType().Name, Escape(content.ToString()));
            }

            if (args.Length > 1)
            {
                // The block of the first tag with the given name, nested blocks included.
                parser = new HtmlParser(html);
                if (!parser.MoveToTag(args[1]))
                {
                    Console.WriteLine("No <{0}> tag found.", args[1]);
                    return 2;
                }

                bool hasMatch;
                var block = parser.GrabCurrentTag(out hasMatch);
                Console.WriteLine();
                Console.WriteLine("Block <{0}> ({1} contents, close tag {2}):", block.TagName, block.Count, hasMatch ? "found" : "missing");
                Console.WriteLine(block);
            }

            return 0;
        }

        private static string Escape(string text)
        {
            return text.Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
