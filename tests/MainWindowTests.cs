/*
 * Drives the real main window against a test IrcPeer. Start saves a config pointing at the peer
 * into a fresh folder and builds the form, which must reload that config. It then walks the login
 * and join handshake. Settle is used after each batch of sent lines: a PING/PONG round trip, then
 * message pumping, before assertions read the controls. The tests reach private members (the em
 * field, input_KeyDown) and the internal LineParser through reflection. They check what reaches
 * the server, the channel and server tabs, the nick list, WHOIS handling and colour-to-HTML
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelraBex.Shion;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Keeps the last vars map a message hook was given, so a test can check which server,
        /// channel and nick the window passed to hooks.
        /// </summary>
        private class RecordingHook : OnCommand
        {
            public Dictionary<string, string> Vars;

            public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex, IrcEventArgs e)
            {
                Vars = vars;
            }
        }

        /// <summary>
        /// Starts the real main window, with its config saved to point at the peer, and answers its
        /// login with the welcome; it joins #t.
        /// </summary>
        internal static Form1 Start(IrcPeer peer)
        {
            // A new folder per call, made the current directory, keeps each test's saved config
            // apart from the others.
            string folder = Path.Combine(Path.GetTempPath(), "shion-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Form1.config = new Config { Port = peer.Port, Nick = "tester", Channel = "#t" };
            Form1.SaveConfig();
            // The in-memory config is reset to defaults, so the port assertion below can only pass
            // if the form's constructor loaded the saved file.
            Form1.config = new Config();
            Form1 form = new Form1();
            Assert.Equal(peer.Port, Form1.config.Port);
            // The form is stored into Program's static Form1Data field by reflection.
            typeof(Form1).Assembly.GetType("SelraBex.Shion.Program").GetField("Form1Data").SetValue(null, form);
            form.Show();
            // Showing the form is expected to open the connection; the peer accepts it and then
            // checks the NICK and USER lines in order.
            peer.Accept();
            Assert.Equal("NICK tester", peer.ReadLine());
            Assert.Equal("USER tester 0 * :tester", peer.ReadLine());
            peer.Send(":irc 001 tester :Welcome");
            Assert.Equal("JOIN #t", peer.ReadLine());
            // The server's echo of our own JOIN is what the window answers with WHO.
            peer.Send(":tester!t@me JOIN :#t");
            Assert.Equal("WHO #t", peer.ReadLine());
            Settle(peer);
            return form;
        }

        internal static ExtencibilityManager Manager(Form1 form)
        {
            return (ExtencibilityManager)typeof(Form1).GetField("em", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Lets the window handle what the peer sent: the PONG comes back after all before it.
        /// </summary>
        internal static void Settle(IrcPeer peer)
        {
            // A PING queued after the test's lines can only be answered once those earlier lines
            // have been read.
            peer.Send("PING :settle");
            Assert.Equal("PONG :settle", peer.ReadLine());
            // Pumping the message loop lets the UI updates queued by those lines run before the
            // controls are read.
            for (int i = 0; i < 20; i++) Application.DoEvents();
        }

        private static string Window(Form1 form, string tab)
        {
            // Relies on the form holding exactly one TabControl; the tab's text is read from its
            // first control.
            TabControl tabs = form.Controls.OfType<TabControl>().Single();
            return tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab).Controls[0].Text;
        }

        [Fact]
        public void ChatsInTheJoinedChannel()
        {
            using (IrcPeer peer = new IrcPeer())
            using (Form1 form = Start(peer))
            {
                ExtencibilityManager em = Manager(form);
                Assert.Equal("#t", em.activeChannel);
                RecordingHook hook = new RecordingHook();
                em.OnMessage.Add("test", hook);

                TextBox input = form.Controls.OfType<TextBox>().Single();
                // The private key handler is invoked directly with Enter, as if the user pressed
                // it in the input box.
                MethodInfo keyDown = typeof(Form1).GetMethod("input_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                input.Text = "hello all";
                keyDown.Invoke(form, new object[] { input, new KeyEventArgs(Keys.Enter) });
                Assert.Equal("PRIVMSG #t :hello all", peer.ReadLine());
                // "/me waves" must go out as a CTCP ACTION wrapped in \x01 bytes.
                input.Text = "/me waves";
                keyDown.Invoke(form, new object[] { input, new KeyEventArgs(Keys.Enter) });
                Assert.Equal("PRIVMSG #t :\x01" + "ACTION waves\x01", peer.ReadLine());

                // The bold and colour control codes must be stripped from the shown text, while
                // the typed "<b>" stays as literal text.
                peer.Send(":bob!b@bobhost PRIVMSG #t :hi <b>tester</b> \x02" + "bold\x02 \x03" + "4red");
                peer.Send(":op!o@ophost MODE #t +b *!*@bad");
                // A 404 numeric is expected in the server tab, named after the peer's address, not
                // in the channel tab.
                peer.Send(":irc 404 tester #t :Cannot send");
                Settle(peer);
                string text = Window(form, "#t");
                Assert.Contains("<tester> hello all", text);
                Assert.Contains("tester waves", text);
                Assert.Contains("<bob> hi <b>tester</b> bold red", text);
                Assert.Contains("* op banned hostmask *!*@bad", text);
                Assert.Contains("#t Cannot send", Window(form, "127.0.0.1"));
                Assert.Equal("#t", hook.Vars["channel"]);
                Assert.Equal("bob", hook.Vars["nick"]);
                Assert.Equal("127.0.0.1", hook.Vars["server"]);
            }
        }

        [Fact]
        public void NickListFollowsTheChannel()
        {
            using (IrcPeer peer = new IrcPeer())
            using (Form1 form = Start(peer))
            {
                ListView nicks = form.Controls.OfType<ListView>().Single();
                // The nick list drops the @ and + prefixes. cat's JOIN is added and ann's PART
                // removes her, leaving tester, bob, cat.
                peer.Send(":irc 353 tester = #t :@tester +bob ann");
                peer.Send(":cat!c@cathost JOIN :#t");
                peer.Send(":ann!a@annhost PART #t");
                Settle(peer);
                Assert.Equal(new[] { "tester", "bob", "cat" }, nicks.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void WhoIsRepliesFillTheDataAndRaiseTheHandler()
        {
            using (IrcPeer peer = new IrcPeer())
            using (Form1 form = Start(peer))
            {
                ExtencibilityManager em = Manager(form);
                string channels = null;
                em.WhoIsHandler += sender => channels = em.WhoIsData.WhoIsChannels;
                // Handled is set beforehand; the 318 end reply is expected to clear it and raise
                // the handler with the 319 channels. The 319 text must also stay out of the server
                // tab.
                em.WhoIsData.Handled = true;
                peer.Send(":irc 311 tester bob b bobhost * :Bob B");
                peer.Send(":irc 319 tester bob :@#t #u");
                peer.Send(":irc 318 tester bob :End of WHOIS list");
                Settle(peer);
                Assert.Equal("@#t #u", channels);
                Assert.False(em.WhoIsData.Handled);
                Assert.DoesNotContain("#u", Window(form, "127.0.0.1"));
            }
        }

        [Fact]
        public void WhoIsMenuShowsTheSelectedNicksWhoIs()
        {
            using (IrcPeer peer = new IrcPeer())
            using (Form1 form = Start(peer))
            {
                ExtencibilityManager em = Manager(form);
                IrcPeer.LoadPlugin(em, "Shion.WhoIsMenu");
                peer.Send(":irc 353 tester = #t :@tester bob");
                Settle(peer);
                ToolStripMenuItem whois = em.NickMenu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "WhoIs");
                // The plug-in is expected to have added a WhoIs item to the nick menu, which is
                // shown here on the nick list.
                em.NickMenu.Show(em.NickListView, new System.Drawing.Point(5, 5));
                // Opened with no nick selected, it asks nothing and leaves no handler behind.
                whois.ShowDropDown();
                whois.HideDropDown();
                // Index 1 is bob, since the 353 reply put tester first.
                em.NickListView.Items[1].Selected = true;
                whois.ShowDropDown();
                Assert.Equal("WHOIS bob", peer.ReadLine());
                peer.Send(":irc 311 tester bob b bobhost * :Bob B");
                peer.Send(":irc 312 tester bob irc.example :Example server");
                peer.Send(":irc 317 tester bob 42 1700000000 :seconds idle, signon time");
                peer.Send(":irc 319 tester bob :@#t");
                peer.Send(":irc 318 tester bob :End of WHOIS list");
                Settle(peer);
                // The drop-down is built from the 311, 312, 317 and 319 replies. Only the idle
                // seconds of 317 appear, not its signon time.
                Assert.Equal(new[] { "User: bob!b@bobhost (Bob B)", "Server: irc.example", "Idle: 42 seconds", "Channels: @#t" },
                    whois.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.DoesNotContain("Example server", Window(form, "127.0.0.1"));
            }
        }

        [Fact]
        public void LineParserTurnsColoursIntoSpansAndEscapesMarkup()
        {
            // LineParser is not reachable by name from here, so its static ParseToSpan is called
            // by reflection.
            Type parser = typeof(Form1).Assembly.GetType("SelraBex.Shion.LineParser");
            Func<string, string> parse = line => (string)parser.GetMethod("ParseToSpan").Invoke(null, new object[] { line });
            // With NoHTMLRenderingOutsideClient set, colour 4 on background 1 becomes two nested
            // spans, and the literal <i> is escaped.
            Form1.config = new Config { NoHTMLRenderingOutsideClient = true };
            Assert.Equal("a <span class=\"color4\"><span class=\"background1\">red &lt;i&gt;</span></span>", parse("a \x03" + "4,1red <i>"));
            // With it cleared, <i> passes through as markup but <Script> and <img> are escaped.
            // The \x02 and \x1F codes are dropped without adding any span.
            Form1.config.NoHTMLRenderingOutsideClient = false;
            Assert.Equal("<i>x</i> &lt;Script src=x&gt; &lt;img src=y onerror=z&gt;", parse("\x02<i>x</i>\x1F <Script src=x> <img src=y onerror=z>"));
        }
    }
}
