/*
 * Turns a raw chat line into HTML for display. It first escapes or neutralizes HTML according to
 * Form1.config, then strips the \x02 and \x1F control characters, rewrites \x03 color codes as
 * nested span tags, and finally appends the closing tags for those spans.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;

namespace SelraBex.Shion
{
    class LineParser
    {
        /// <summary>
        /// The order matters: escaping runs before any spans are added, so the generated markup is
        /// not escaped, and SpanCleaner runs last because it counts the spans that ParseColors
        /// opened.
        /// </summary>
        public static string ParseToSpan(string line)
        {
            string newLine = ParseHTMLForSmell(line);
            newLine = ParseBold(newLine);
            newLine = ParseUnderline(newLine);
            newLine = ParseColors(newLine);

            newLine = SpanCleaner(newLine);
            return newLine;
        }

        private static string SpanCleaner(string line)
        {
            string retval = line;
            // Each run of opening spans and the text after it is closed once, a span for each
            // opening.
            Regex regex = new Regex("(<span class=\"(?<class>[^\\s\"]+)\">)+(?<actualText>[^<]+)");
            // For example, '<span class="color4"><span class="background1">hi' has two class
            // captures, so "</span></span>" is added after "hi". The text run stops at the next
            // '<'.
            retval = regex.Replace(retval, match => match.Value + string.Concat(Enumerable.Repeat("</span>", match.Groups["class"].Captures.Count)));
            return retval;
        }

        private static string ParseHTMLForSmell(string line)
        {
            string newLine = line;
            // When this flag is set, every angle bracket is escaped, so no tag from the line
            // survives.
            if (Form1.config.NoHTMLRenderingOutsideClient)
            {
                newLine = newLine.Replace(">", "&gt;");
                newLine = newLine.Replace("<", "&lt;");
            }
            else
            {
                // The style, script, html and body tags in any case and with attributes, and any
                // tag that carries an event handler such as onclick, are shown as text.
                newLine = Regex.Replace(newLine, @"<(/?\s*(style|script|html|body)\b[^>]*|[^>]*\son\w+\s*=[^>]*)>", "&lt;$1&gt;", RegexOptions.IgnoreCase);
            }

            return newLine;
        }

        private static string ParseBold(string line)
        {
            string retval = line;
            // Only removes the \x02 character; it adds no markup.
            retval = retval.Replace("\x02", "");
            return retval;
        }

        private static string ParseUnderline(string line)
        {
            string retval = line;
            // Only removes the \x1F character, like ParseBold.
            retval = retval.Replace("\x1F", "");
            return retval;
        }

        private static string ParseHTML(string line)
        {
            string retval = line;
            foreach (Match match in Regex.Matches(retval, "http://(?<httpAddress>(.*))"))
            {
                string httpAddress = match.Groups["httpAddress"].ToString().Split(' ')[0];
                retval = retval.Replace("http://" + httpAddress, "<a target=\"_blank\" href=\"http://" + httpAddress + "\">http://" + httpAddress + "</a>");

            }

            return retval;
        }

        static void x_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

        }

        static string ParseColors(string line)
        {
            try
            {
                string retval = line;
                int color = 0;
                int background = 0;
                string colorAndBackgroundCode = @"\x03(?<group1>[0-9]{1,2}),(?<group2>[0-9]{1,2})";
                string colorCode = @"\x03(?<group1>[0-9]{1,2})";
                // Codes with a background go first, because the color-only pattern would also
                // match the "\x034" prefix of "\x034,1" and leave ",1" as text. Convert.ToInt32
                // turns "04" into 4.
                foreach (Match match in Regex.Matches(retval, colorAndBackgroundCode))
                {
                    color = Convert.ToInt32(match.Groups["group1"].ToString());
                    background = Convert.ToInt32(match.Groups["group2"].ToString());
                    Regex digitGroup = new Regex(colorAndBackgroundCode);
                    string spans = digitGroup.Replace(match.Value, "<span class=\"color" + color + "\"><span class=\"background" + background + "\">");
                    // A count of 1 replaces the earliest code still in the line. That is this
                    // match, because the earlier ones are already replaced.
                    retval = digitGroup.Replace(retval, spans, 1);
                }

                foreach (Match match in Regex.Matches(retval, colorCode))
                {
                    color = Convert.ToInt32(match.Groups["group1"].ToString());
                    
                    Regex digitGroup = new Regex(colorCode);
                    string spans = digitGroup.Replace(match.Value, "<span class=\"color" + color + "\">");
                    retval = digitGroup.Replace(retval, spans, 1);
                }
                return retval;
            }
            catch (Exception e)
            {
                // Any exception is shown to the user, and the whole line becomes empty.
                MessageBox.Show(e.ToString());
                return "";
            }
        }

        static string FindDigitInString(string str)
        {
            // Keeps only the digits, so "a1b2" gives "12".
            return Regex.Replace(str, "[^0-9]", "");
        }
    }
}
