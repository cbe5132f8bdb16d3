/*
 * Exercises SOLVINIX.Web's HtmlParser and the HtmlContentBlock trees it builds. FetchNextContent
 * yields the input piece by piece as text, open, close and self-closed tags, and MoveToTag and
 * MoveToHeadTag skip forward to a head tag. GrabCurrentTag reads from the current head to its
 * close tag into a block of nested blocks, and FindTag and IndexOfTag search that tree. The tests
 * also pin how unclosed inner tags, an ancestor's close tag, script bodies and broken input are
 * handled. Tag names and attribute names compare case-insensitively throughout.
 */
using System.Collections.Generic;
using System.Linq;
using SOLVINIX.Web;
using Xunit;

namespace Shion.Tests
{
    /// <summary>
    /// SOLVINIX.Web's fetching, moving, grabbing and finding, through HtmlParser and HtmlContentBlock,
    /// and the rules they rest on.
    /// </summary>
    public class SOLVINIXWebTests
    {
        /// <summary>
        /// Moves to the first tag of the given name and grabs its block; hasMatch reports whether
        /// the block met its own close tag.
        /// </summary>
        private static HtmlContentBlock Grab(string html, string tagName, out bool hasMatch)
        {
            var parser = new HtmlParser(html);
            Assert.True(parser.MoveToTag(tagName));
            return parser.GrabCurrentTag(out hasMatch);
        }

        [Fact]
        public void FetchesTextOpenCloseAndSelfClosedTagsAndAScriptBodyAsOneText()
        {
            // Covers single-quoted, unquoted and bare attributes, and a script body whose "<" must
            // not start a tag.
            var parser = new HtmlParser("Hi <A HREF='x y' id=b checked>link</a><br/><script>if (a<b) f();</script>");
            var contents = new List<HtmlContent>();
            while (!parser.EndOfContent) contents.Add(parser.FetchNextContent());

            Assert.Equal(new[] { "HtmlContentText:Hi ", "HtmlContentOpenTag:<A HREF='x y' id=b checked>",
                "HtmlContentText:link", "HtmlContentCloseTag:</a>", "HtmlContentCompleteTag:<br/>",
                "HtmlContentOpenTag:<script>", "HtmlContentText:if (a<b) f();", "HtmlContentCloseTag:</script>" },
                contents.Select(c => c.GetType().Name + ":" + c));
            var attributes = ((HtmlContentHeadTag)contents[1]).Attributes;
            // Lookup ignores case, so "ID" finds id=b; a bare attribute gives an empty string and
            // an absent one gives null.
            Assert.Equal(new[] { "x y", "b", "", null }, new[] { "href", "ID", "checked", "title" }.Select(n => attributes[n]));
        }

        [Fact]
        public void MovesToTheNextHeadTagOrToOneNamedInAnyCase()
        {
            // MoveToHeadTag skips the text and the </x> close tag and stops at <html>.
            var parser = new HtmlParser("text</x><html>a<DIV class=one>b</DIV><div class=two>");

            Assert.True(parser.MoveToHeadTag());
            Assert.Equal("<html>", parser.CurrentContent.ToString());
            Assert.True(parser.MoveToTag("div"));
            Assert.Equal("one", ((HtmlContentHeadTag)parser.CurrentContent).Attributes["class"]);
            var one = ((HtmlContentHeadTag)parser.CurrentContent).TagName;
            Assert.True(parser.MoveToTag("Div"));
            Assert.Equal("two", ((HtmlContentHeadTag)parser.CurrentContent).Attributes["class"]);
            // DIV and div must yield equal tag names, so the set holds a single entry.
            Assert.Single(new HashSet<HtmlTagName> { one, ((HtmlContentHeadTag)parser.CurrentContent).TagName });
            // With no further div, the move fails and leaves the parser at the end.
            Assert.False(parser.MoveToTag("div"));
            Assert.True(parser.EndOfContent);
        }

        [Fact]
        public void GrabsAHeadTagsBlockWithItsNestedBlocks()
        {
            const string ul = "<ul id=l><li>a<br/></li><li>b</li></ul>";
            var parser = new HtmlParser("<body>" + ul + "<p>");
            parser.MoveToTag("ul");
            bool hasMatch;
            var block = parser.GrabCurrentTag(out hasMatch);

            Assert.True(hasMatch);
            Assert.Equal(ul, block.ToString());
            // After a grab, the parser sits on the block's matching close tag.
            Assert.Equal("</ul>", parser.CurrentContent.ToString());
            Assert.Equal(new[] { "<li>a<br/></li>", "<li>b</li>" }, block.Select(c => ((HtmlContentBlock)c).ToString()));
            // The first li holds "a" at index 0 and the self-closed br, itself a block, at index
            // 1.
            Assert.IsType<HtmlContentBlock>(((HtmlContentBlock)block[0])[1]);
            // A self-closed head that ends the input makes an empty, closed block.
            Assert.Equal("<br/>", Grab("<p><br/>", "br", out hasMatch).ToString());
            Assert.True(hasMatch);
        }

        [Fact]
        public void FindsTagsInABlockByIndexPathAndWholeTextGivesBackTheSource()
        {
            const string html = "<r><a id=1><b></b><A id=2>x</A></a><c><a id=3></a></c></r>";
            bool hasMatch;
            var block = Grab(html, "r", out hasMatch);

            var paths = new List<string>();
            // Each call returns the index path of the next match after the given one, starting
            // from null. The lowercase "a" also finds <A>, and the nested id=2 comes right after
            // its parent.
            for (var path = block.FindTag("a", null); path != null; path = block.FindTag("a", path))
                paths.Add(string.Join(",", path));
            Assert.Equal(new[] { "0", "0,1", "1,0" }, paths);
            Assert.Equal("2", ((HtmlContentBlock)((HtmlContentBlock)block[0])[1]).Attributes["id"]);
            // IndexOfTag looks only at direct children from the start index: c sits at 1, and the
            // a inside c is not found from 1.
            Assert.Equal(1, block.IndexOfTag("C", 0));
            Assert.Equal(-1, block.IndexOfTag("a", 1));
            Assert.Equal(html, block.ToString());
            // A block not yet closed shows its head and contents.
            Assert.Equal("<p>", new HtmlContentBlock((HtmlContentHeadTag)new HtmlParser("<p>").FetchNextContent()).ToString());
        }

        [Fact]
        public void ACloseTagClosesUnclosedInnerTagsAndAnAncestorsCloseTagForceClosesTheBlock()
        {
            bool hasMatch;
            var div = Grab("<div><p>a<i>b</div>c", "div", out hasMatch);
            Assert.True(hasMatch);
            // The unmatched inner blocks are left empty and their contents follow them.
            Assert.Equal("<div><p></p>a<i></i>b</div>", div.ToString());
            Assert.Equal(4, div.Count);

            // The close tag belongs to an ancestor, so the div is closed by force and hasMatch is
            // false.
            div = Grab("<body><div><p>a</body>", "div", out hasMatch);
            Assert.False(hasMatch);
            Assert.Equal("<div><p></p>a</div>", div.ToString());
        }

        [Fact]
        public void AScriptBodyHoldingCloseTagsInAStringOrCommentStaysOneText()
        {
            const string body = "// </script> '\nvar s = \"</p></script>\"; /* </p> *//* </script> */";
            bool hasMatch;
            var p = Grab("<p><script>" + body + "</script>x</p>", "p", out hasMatch);

            Assert.True(hasMatch);
            // The p holds the script block and "x"; the close tags inside comments and strings do
            // not end the script early.
            Assert.Equal(2, p.Count);
            Assert.Equal(body, ((HtmlContentBlock)p[0])[0].ToString());
        }

        [Fact]
        public void MalformedInputThrowsWithItsPositionAndASample()
        {
            bool hasMatch;
            var e = Assert.Throws<HtmlParserException>(() => Grab("<div><p>x</p>abc", "div", out hasMatch));
            // Position 5 is just past "<div>", and the sample is everything from there to the end.
            Assert.Equal(5, e.Position);
            Assert.Equal("<p>x</p>abc", e.UnknownContent);
            Assert.StartsWith("Incomplete tag block!", e.Message);
            // A script body that never meets its close tag also throws.
            Assert.Throws<HtmlParserException>(() => Grab("<p><script>var a", "p", out hasMatch));

            var parser = new HtmlParser("ok <a href=x");
            parser.FetchNextContent();
            // The first fetch returns "ok " as text, so the unclosed tag is met at position 3.
            e = Assert.Throws<HtmlParserException>(() => parser.FetchNextContent());
            Assert.Equal("Unrecognized HTML grammar!, at 3:\r\n<a href=x", e.Message);
        }
    }
}
