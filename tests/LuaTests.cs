/*
 * Runs the Lua plug-in against an ExtencibilityManager connected to a test IrcPeer, with no main
 * window. LoadScript writes each script to a temporary file, loads it through the loadluascript
 * alias and deletes the file. Deliver then hands parsed IRC lines to the registered message and
 * raw hooks. Each test asserts on what the scripts produce, either as console lines or as lines
 * the peer reads, in order. That order shows which hooks fired and which did not.
 */
using System.Collections.Generic;
using System.IO;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    public class LuaTests
    {
        /// <summary>
        /// Connects, subscribes to console output, loads the plug-in and then the script, in that
        /// order. Each script's on_load runs inside the alias call, and its echoes must be
        /// recorded.
        /// </summary>
        private static ExtencibilityManager LoadScript(IrcPeer peer, string name, string script, List<string> console)
        {
            ExtencibilityManager em = peer.Connect("#shion");
            // The handler goes on before the alias runs; attached later, it would miss what
            // on_load writes.
            em.ConsoleWriting += (server, message) => console.Add(server + " " + message);
            IrcPeer.LoadPlugin(em, "Shion.Lua");
            // A space in the path: the alias takes everything after the name.
            string path = Path.Combine(Path.GetTempPath(), name + " script.lua");
            File.WriteAllText(path, script);
            Executer.Execute(em, "/exe loadluascript " + name + " " + path, IrcPeer.Server);
            // The file is gone before any line is delivered, so the later hooks can only fire if
            // the alias read the script during the call above.
            File.Delete(path);
            return em;
        }

        /// <summary>
        /// Hands the lines to the hooks as the main window does: the message hooks by kind, the raw
        /// ones on every line.
        /// </summary>
        private static void Deliver(ExtencibilityManager em, params string[] lines)
        {
            foreach (string line in lines)
            {
                IrcEventArgs e = new IrcEventArgs(new IrcMessageData(line));
                // A fresh map is built per line; its keys match the globals the scripts below
                // read, as the reply function does with server, channel and nick.
                Dictionary<string, string> vars = new Dictionary<string, string> {
                    { "server", IrcPeer.Server }, { "channel", e.Data.Channel }, { "nick", e.Data.Nick }, { "message", e.Data.Message } };
                // Only lines whose parse gave a nick go to the message hooks; every line, nick or
                // not, still goes to the raw hooks below.
                if (e.Data.Nick != null)
                    foreach (OnCommand hook in (line.Contains("NOTICE") ? em.OnNotice : em.OnMessage).Values)
                        hook.Execute(e.Data.Message.Split(' '), vars, em, e);
                foreach (OnRaw hook in em.OnRaw.Values)
                    hook.Execute(e, em);
            }
        }

        [Fact]
        public void AliasesRunOnLoadAndOnUnload()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                List<string> console = new List<string>();
                ExtencibilityManager em = LoadScript(peer, "echo",
                    "function on_load() Shion_Echo('testserver', 'loaded') end\n" +
                    "function on_unload() Shion_Echo('testserver', 'unloaded') end", console);
                // Unloading must run on_unload, so the console ends with both echoes, load first.
                Executer.Execute(em, "/exe unloadluascript echo", IrcPeer.Server);
                Assert.Equal(new[] { "testserver loaded", "testserver unloaded" }, console);
            }
        }

        [Fact]
        public void TextHookAnswersMessagesAndRawHookItsNumeric()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = LoadScript(peer, "hooks",
                    "function on_load() Shion_OnHook('TEXT:hello', 'reply') Shion_OnHook('RAW:^1$', 'welcome') end\n" +
                    "function reply() Shion_SendMessage(server, channel, 'hi ' .. nick) end\n" +
                    "function welcome() Shion_SendRaw('testserver', 'JOIN #lua') end", new List<string>());
                // Only the PRIVMSG goes to OnMessage, so the NOTICE, though it says hello, is
                // expected to send nothing. The test expects 001 to match ^1$ and 010 not to.
                Deliver(em, ":bob!b@h NOTICE #shion :hello", ":bob!b@h PRIVMSG #shion :say hello", ":srv 001 me :Welcome", ":srv 010 me :x");
                Assert.Equal("PRIVMSG #shion :hi bob", peer.ReadLine());
                Assert.Equal("JOIN #lua", peer.ReadLine());
                // Writing QUIT straight to the client and reading it back next shows nothing else
                // was queued after the JOIN.
                em.Clients[IrcPeer.Server].WriteLine("QUIT");
                Assert.Equal("QUIT", peer.ReadLine());
            }
        }

        [Fact]
        public void EachScriptAnswersItsOwnHooksAndAFailedLoadIsNotKept()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = LoadScript(peer, "main",
                    "function on_load() Shion_OnHook('TEXT:^lua hello', 'on_text') Shion_OnHook('RAW:^311$', 'on_whois') end\n" +
                    "function on_text() Shion_SendRaw('testserver', 'MAIN') end\n" +
                    "function on_whois() Shion_SendRaw('testserver', 'WHOIS') end", new List<string>());
                string path = Path.Combine(Path.GetTempPath(), "second-" + System.Guid.NewGuid() + ".lua");
                // The alias is called directly with the command split on spaces; the GUID path
                // holds no space, so it stays one argument.
                Alias load = em.Aliases["loadluascript"];
                File.WriteAllText(path, "function on_load() Shion_OnHook('TEXT:^second ping', 'second_pong') Shion_SendRaw('elsewhere', 'x') end");
                // This first version sends to a server named elsewhere inside on_load, and the
                // load is expected to throw. The same name is then loaded again below.
                Assert.ThrowsAny<System.Exception>(() => load.Execute(("/exe loadluascript second " + path).Split(' '), null, em));
                File.WriteAllText(path, "function on_load() Shion_OnHook('TEXT:^second ping', 'second_pong') end\n" +
                    "function second_pong() Shion_SendRaw('testserver', 'SECOND') end");
                load.Execute(("/exe loadluascript second " + path).Split(' '), null, em);
                File.Delete(path);
                // Each line matches one script's pattern only, and the peer must read the answers
                // in delivery order: SECOND, MAIN, WHOIS.
                Deliver(em, ":bob!b@h PRIVMSG #shion :second ping", ":bob!b@h PRIVMSG #shion :lua hello", ":srv 311 me bob b h * :Bob");
                Assert.Equal("SECOND", peer.ReadLine());
                Assert.Equal("MAIN", peer.ReadLine());
                Assert.Equal("WHOIS", peer.ReadLine());
            }
        }

        [Fact]
        public void AOneShotHookDehooksItselfWhileTheOthersRun()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                // "once!" matches both patterns, ^once at its start and !$ at its end.
                ExtencibilityManager em = LoadScript(peer, "once",
                    "function on_load() Shion_OnHook('TEXT:^once', 'once') Shion_OnHook('TEXT:!$', 'bang') end\n" +
                    "function once() Shion_DeHook('TEXT:^once') Shion_SendRaw('testserver', 'ONCE') end\n" +
                    "function bang() Shion_SendRaw('testserver', 'BANG') end", new List<string>());
                // On the first line both hooks fire, with once removing its own hook mid-delivery.
                // On the second line only bang is left, hence ONCE, BANG, BANG.
                Deliver(em, ":bob!b@h PRIVMSG #shion :once!", ":bob!b@h PRIVMSG #shion :once!");
                Assert.Equal("ONCE", peer.ReadLine());
                Assert.Equal("BANG", peer.ReadLine());
                Assert.Equal("BANG", peer.ReadLine());
            }
        }
    }
}
