using System.Collections.Generic;
using System.IO;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    public class LuaTests
    {
        private static ExtencibilityManager LoadScript(IrcPeer peer, string name, string script, List<string> console)
        {
            ExtencibilityManager em = peer.Connect("#shion");
            em.ConsoleWriting += (server, message) => console.Add(server + " " + message);
            IrcPeer.LoadPlugin(em, "Shion.Lua");
            // A space in the path: the alias takes everything after the name.
            string path = Path.Combine(Path.GetTempPath(), name + " script.lua");
            File.WriteAllText(path, script);
            Executer.Execute(em, "/exe loadluascript " + name + " " + path, IrcPeer.Server);
            File.Delete(path);
            return em;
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
                // As the main window calls them: the message hooks by kind, the raw ones on every line.
                foreach (string line in new[] { ":bob!b@h NOTICE #shion :hello", ":bob!b@h PRIVMSG #shion :say hello",
                    ":srv 001 me :Welcome", ":srv 010 me :x" })
                {
                    IrcEventArgs e = new IrcEventArgs(new IrcMessageData(line));
                    Dictionary<string, string> vars = new Dictionary<string, string> {
                        { "server", IrcPeer.Server }, { "channel", e.Data.Channel }, { "nick", e.Data.Nick }, { "message", e.Data.Message } };
                    if (e.Data.Nick != null)
                        foreach (OnCommand hook in (line.Contains("NOTICE") ? em.OnNotice : em.OnMessage).Values)
                            hook.Execute(e.Data.Message.Split(' '), vars, em, e);
                    foreach (OnRaw hook in em.OnRaw.Values)
                        hook.Execute(e, em);
                }
                Assert.Equal("PRIVMSG #shion :hi bob", peer.ReadLine());
                Assert.Equal("JOIN #lua", peer.ReadLine());
                em.Clients[IrcPeer.Server].WriteLine("QUIT");
                Assert.Equal("QUIT", peer.ReadLine());
            }
        }
    }
}
