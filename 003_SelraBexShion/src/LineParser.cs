using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;

namespace SelraBex.Shion
{
    class LineParser
    {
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
            Regex regex = new Regex("<span class=\"(?<class>[^\\s\"]+)\">(?<actualText>[^<]+)");
            foreach (Match match in regex.Matches(retval))
            {
                retval = retval.Replace("<span class=\"" + match.Groups["class"] + "\">" + match.Groups["actualText"], "<span class=\"" + match.Groups["class"] + "\">" + match.Groups["actualText"] + "</span>");
            }
            return retval;
        }

        private static string ParseHTMLForSmell(string line)
        {
            string newLine = line;
            if (Form1.config.NoHTMLRenderingOutsideClient)
            {
                newLine = newLine.Replace(">", "&gt;");
                newLine = newLine.Replace("<", "&lt;");
            }
            else
            {
                newLine = newLine.Replace("<style>", "&lt;style&gt;");
                newLine = newLine.Replace("</style>", "&lt;/style&gt;");
                newLine = newLine.Replace("<script>", "&lt;script&gt;");
                newLine = newLine.Replace("</script>", "&lt;/script&gt;");
                newLine = newLine.Replace("<html>", "&lt;html&gt;");
                newLine = newLine.Replace("</html>", "&lt;/html&gt;");
                newLine = newLine.Replace("<body>", "&lt;body&gt;");
                newLine = newLine.Replace("</body>", "&lt;/body&gt;");
            }

            return newLine;
        }

        private static string ParseBold(string line)
        {
            string retval = line;
            retval = retval.Replace("\x02", "");
            return retval;
        }

        private static string ParseUnderline(string line)
        {
            string retval = line;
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
                int number1 = 0;
                int number2 = 0;
                string regexP = @"\x03(?<group1>[0-9]{1,2}),(?<group2>[0-9]{1,2})";
                string regexI = @"\x03(?<group1>[0-9]{1,2})";
                foreach (var match in Regex.Matches(retval, regexP))
                {
                    Match temp = (Match)match;
                    number1 = Convert.ToInt32(temp.Groups["group1"].ToString());
                    number2 = Convert.ToInt32(temp.Groups["group2"].ToString());
                    string intString = null;
                    Regex digitGroup = new Regex(@"\x03(?<group1>[0-9]{1,2}),(?<group2>[0-9]{1,2})");
                    intString = digitGroup.Replace(temp.Value, "<span class=\"color" + number1 + "\"><span class=\"background" + number2 + "\">");
                    retval = retval.Replace(temp.Value, intString);
                }

                foreach (var match in Regex.Matches(retval, regexI))
                {
                    Match temp = (Match)match;
                    number1 = Convert.ToInt32(temp.Groups["group1"].ToString());
                    
                    string intString = null;
                    Regex digitGroup = new Regex(@"\x03(?<group1>[0-9]{1,2})");
                    intString = digitGroup.Replace(temp.Value, "<span class=\"color" + number1 + "\">");
                    retval = retval.Replace(temp.Value, intString);
                }
                return retval;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return "";
            }
        }

        static string FindDigitInString(string str)
        {
            return Regex.Replace(str, "[^0-9]", "");
        }
    }
}
