/*
 * Loads the Oper plug-in into a manager connected to a test IrcPeer and checks two paths. A click
 * through its menu must send one kill per nick given to Connect, with a fixed reason. Raw lines
 * handed straight to its OnRaw hook must write only the STATS data and end lines to the console.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    /// <summary>
    /// The Oper plug-in, loaded from bin/plugins. Entries that open a GetDialog or the Stats
    /// window are left out here (run by hand under Xvfb with xdotool).
    /// </summary>
    public class OperPluginTests
    {
        [Fact]
        public void KillEntryKillsEachSelectedNickWithTheReasonNamingTheNetwork()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                // The expected kill lines name alice then bob, the two nicks passed here besides
                // the channel.
                ExtencibilityManager em = peer.Connect("#c", "alice", "bob");
                IrcPeer.LoadPlugin(em, "Shion.OperPlugin");
                Assert.True(em.Plugins.ContainsKey("OperPlugin"));

                // Walks the menu by item text, from the top entry down to the chosen reason.
                IrcPeer.Click(em, "Oper Menu", "UserKills", "Kill", "Hostmask", "Hate speech");

                Assert.Equal("kill alice Hate speech is NOT tolerated on YourNetwork.", peer.ReadLine());
                Assert.Equal("kill bob Hate speech is NOT tolerated on YourNetwork.", peer.ReadLine());
            }
        }

        [Fact]
        public void StatsRepliesAndTheirEndReachTheConsoleAndNothingElseDoes()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#c");
                IrcPeer.LoadPlugin(em, "Shion.OperPlugin");
                List<string> console = new List<string>();
                em.ConsoleWriting += (server, message) => console.Add(server + " " + message);

                // The lines go straight to the plug-in's raw hook. The 001 welcome must write
                // nothing, the 223 reply is logged as the whole raw line, and the 219 end only as
                // its trailing text.
                foreach (string line in new[] {
                    ":irc.test 001 me :Welcome",
                    ":irc.test 223 me G *@bad.host 3600 0 oper :Flooding",
                    ":irc.test 219 me G :End of /STATS report" })
                    em.OnRaw["OperPlugin"].Execute(new IrcEventArgs(new IrcMessageData(line)), em);

                Assert.Equal(new[] {
                    IrcPeer.Server + " :irc.test 223 me G *@bad.host 3600 0 oper :Flooding",
                    IrcPeer.Server + " End of /STATS report" }, console);
            }
        }
    }
}
