/*
 * Tests of the extensibility layer: Executer's slash commands against an IrcPeer, alias dispatch
 * with its arguments and variables, a repeating ShionTimer, a menu item's click, ban masks from
 * Address, IniFile lookups and Theme's formatting of events.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    public class ExtencibilityTests
    {
        /// <summary>
        /// An alias that only keeps what Execute was handed, for the assertions to read.
        /// </summary>
        private class RecordingAlias : Alias
        {
            public string[] Args;
            public Dictionary<string, string> Vars;

            public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex)
            {
                Args = args;
                Vars = vars;
            }
        }

        [Fact]
        public void ExecuterCommandsActOnTheServerPassed()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#c");
                // The active server names no client: every command must use the one passed.
                em.activeServer = "elsewhere";
                string server = IrcPeer.Server;
                // Worked through the list: /me sends a CTCP ACTION to the active channel #c, /msg
                // with no text still sends an empty trailing part, /raw sends its rest as it
                // stands, /cycle parts the active channel with Boing! and rejoins it, and /topic
                // goes out lowercase as written.
                Executer.Execute(em, "/me waves hello", server);
                Executer.Execute(em, "/msg bob hi there", server);
                Executer.Execute(em, "/msg bob", server);
                Executer.Execute(em, "/join #d", server);
                Executer.Execute(em, "/raw PRIVMSG #c :raw text", server);
                Executer.Execute(em, "/cycle", server);
                Executer.Execute(em, "/topic #c :new", server);
                foreach (string line in new[] { "PRIVMSG #c :\x01" + "ACTION waves hello\x01", "PRIVMSG bob :hi there", "PRIVMSG bob :", "JOIN #d",
                    "PRIVMSG #c :raw text", "PART #c :Boing!", "JOIN #c", "topic #c :new" })
                    Assert.Equal(line, peer.ReadLine());

                RecordingAlias alias = new RecordingAlias();
                em.Aliases.Add("np", alias);
                // The alias gets every word including /exe itself, and the variables carry the
                // server passed rather than activeServer, plus the active channel.
                Executer.Execute(em, "/exe np now", server);
                Assert.Equal(new[] { "/exe", "np", "now" }, alias.Args);
                Assert.Equal(server, alias.Vars["em.activeServer"]);
                Assert.Equal("#c", alias.Vars["em.activeChannel"]);
            }
        }

        [Fact]
        public void TimerRunsItsCommandTheGivenTimesThenStops()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#c");
                // Set to run twice; after both PINGs a 300 ms pause gives a third run time to
                // happen, and the next line read being PING after shows none did.
                new ShionTimer(em, "/raw PING tick", 2, 50, IrcPeer.Server);
                Assert.Equal("PING tick", peer.ReadLine());
                Assert.Equal("PING tick", peer.ReadLine());
                Thread.Sleep(300);
                Executer.Execute(em, "/raw PING after", IrcPeer.Server);
                Assert.Equal("PING after", peer.ReadLine());
            }
        }

        [Fact]
        public void MenuItemRunsItsCommandOnTheActiveServer()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#c");
                ToolStripMenuItem root = new ToolStripMenuItem("Root");
                // The root only parents the item; a click sends /links as the bare word links.
                ShionMenuItem links = new ShionMenuItem(em, "Links", "/links", root);
                links.PerformClick();
                Assert.Equal("links", peer.ReadLine());
            }
        }

        [Fact]
        public void AddressGivesBanMasksFromTheSeenHost()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#c");
                // The client learns bob's ident and host from this line's prefix; the PING's PONG
                // shows the line was handled before Address is asked.
                peer.Send(":bob!~bobby@host.example PRIVMSG #c :hi");
                peer.Send("PING :done");
                peer.ReadLine();
                // Type 1 keeps the ident without its ~ and the host, type 2 only the host; for a
                // nick never seen, ann, the mask falls back to ann!*@*.
                Assert.Equal("*!*bobby@host.example", em.Address(IrcPeer.Server, "bob", 1));
                Assert.Equal("*!*@host.example", em.Address(IrcPeer.Server, "bob", 2));
                Assert.Equal("ann!*@*", em.Address(IrcPeer.Server, "ann", 2));
            }
        }

        [Fact]
        public void IniFileReadsValuesAndEmptyForMissing()
        {
            string path = Path.GetTempFileName();
            // The key in [Other] must not match; section and key names are matched without case
            // and spaces around = are trimmed.
            File.WriteAllLines(path, new[] { "[Other]", "network=Wrong", "[Network]", "NetworkName = TestNet" });
            IniFile ini = new IniFile(path);
            Assert.Equal("TestNet", ini.IniReadValue("network", "networkname"));
            // A missing key and a missing file both read as an empty string.
            Assert.Equal("", ini.IniReadValue("Network", "banaddress"));
            Assert.Equal("", new IniFile(path + ".missing").IniReadValue("Network", "networkname"));
            File.Delete(path);
        }

        [Fact]
        public void ThemeFormatsEachEventEncoded()
        {
            Theme theme = new Theme();
            // The output is HTML-encoded, including the brackets round the nick, while the error
            // event's strong tags stay as markup.
            Assert.Equal("&lt;bob&gt; a &lt;b&gt; &amp; c", theme.ParseData(new[] { "message", "bob", "a <b> & c" }));
            Assert.Equal("bob waves", theme.ParseData(new[] { "action", "bob", "waves" }));
            Assert.Equal("-bob- psst", theme.ParseData(new[] { "notice", "bob", "psst" }));
            Assert.Equal("* bob (b@h) joined channel #c", theme.ParseData(new[] { "join", "bob", "#c", "b@h" }));
            Assert.Equal("* bob parted channel #c", theme.ParseData(new[] { "part", "bob", "#c" }));
            Assert.Equal("* bob (b@h) Quit IRC (bye)", theme.ParseData(new[] { "quit", "bob", "bye", "b@h" }));
            Assert.Equal("* ann was kicked by op (out)", theme.ParseData(new[] { "kicked", "op", "ann", "out" }));
            Assert.Equal("* bob changed nick to rob", theme.ParseData(new[] { "nickchange", "bob", "rob" }));
            Assert.Equal("* bob changed topic to: t", theme.ParseData(new[] { "topicchanged", "bob", "t" }));
            Assert.Equal("* op banned hostmask *!*@h", theme.ParseData(new[] { "banned", "op", "*!*@h" }));
            Assert.Equal("* op unbanned hostmask *!*@h", theme.ParseData(new[] { "unbanned", "op", "*!*@h" }));
            Assert.Equal("* op Changed mode to +o bob", theme.ParseData(new[] { "modechange", "op", "+o bob" }));
            Assert.Equal("<strong>IRC ERROR</strong> Closing", theme.ParseData(new[] { "error", "Closing" }));
            // An event the theme does not know joins its fields with {.
            Assert.Equal("x{a{b", theme.ParseData(new[] { "x", "a", "b" }));
        }
    }
}
