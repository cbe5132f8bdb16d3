/*
 * Turns chat events into HTML: GetStyleSheet supplies CSS whose class names match the event kinds
 * ParseData switches on, and ParseData formats one event array (kind first, then its fields) as a
 * line of encoded text. GetTheme in ExtencibilityManager falls back to a new default Theme when a
 * name isn't registered.
 */
using System;
using System.Net;

namespace SelraBex.Shion.Extencibility
{
	public class Theme
	{
		public Theme()
		{
		}

		/// <summary>
		/// Subclasses can override this to give a different look; the default is white text on
		/// black.
		/// </summary>
		public virtual string[] GetStyleSheet()
		{
			return new[]
			{
				".normal { color: white; background-color: black; }",
				"body { color: white; background-color: black; margin: 0 0 0 0; font-family:\"Verdana\"; font-size:12px }",
				"div.modechange, div.join, div.part, div.echo, div.topicchanged, div.nickchange, div.unbanned { color: green; }",
				"div.quit { color: blue; }",
				"div.highlight {border: solid 1px white; }",
				"div.action, div.ownaction { color: purple; }",
				"div.kicked, div.banned, div.error { background-color: red; }"
			};
		}

		public string ParseData(string[] data)
		{
			// Fields are HTML-encoded before formatting, so markup in a nick or message shows as
			// text; the &lt;, &gt; and <strong> are added afterwards.
			string[] text = Array.ConvertAll(data, s => WebUtility.HtmlEncode(s));
			// Unknown kinds fall through to this: {"x","a"} gives "x{a".
			string result = string.Join("{", text);

			// An empty array throws here, and each case reads fixed indices, so join, quit and
			// kicked need four elements.
			switch (data[0])
			{
				case "message":
				case "ownmessage":
					result = string.Format("&lt;{0}&gt; {1}", text[1], text[2]);
					break;
				case "ownaction":
				case "action":
					result = string.Format("{0} {1}", text[1], text[2]);
					break;
				case "notice":
				case "ownnotice":
					result = string.Format("-{0}- {1}", text[1], text[2]);
					break;
				case "join":
					// Placeholders reorder fields: {"join","bob","#c","host"} gives "* bob (host)
					// joined channel #c".
					result = string.Format("* {0} ({2}) joined channel {1}", text[1], text[2], text[3]);
					break;
				case "part":
					result = string.Format("* {0} parted channel {1}", text[1], text[2]);
					break;
				case "nickchange":
					result = string.Format("* {0} changed nick to {1}", text[1], text[2]);
					break;
				case "topicchanged":
					result = string.Format("* {0} changed topic to: {1}", text[1], text[2]);
					break;
				case "echo":
					result = string.Format("{0}", text[1]);
					break;
				case "quit":
					result = string.Format("* {0} ({2}) Quit IRC ({1})", text[1], text[2], text[3]);
					break;
				case "error":
					result = string.Format("<strong>IRC ERROR</strong> {0}", text[1]);
					break;
				case "kicked":
					// The kicked nick is text[2] and the kicker text[1].
					result = string.Format("* {1} was kicked by {0} ({2})", text[1], text[2], text[3]);
					break;
				case "banned":
					result = string.Format("* {0} banned hostmask {1}", text[1], text[2]);
					break;
				case "unbanned":
					result = string.Format("* {0} unbanned hostmask {1}", text[1], text[2]);
					break;
				case "modechange":
					result = string.Format("* {0} Changed mode to {1}", text[1], text[2]);
					break;
			}

			return result;
		}
	}
}
