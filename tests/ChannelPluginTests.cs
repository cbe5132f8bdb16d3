using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    /// <summary>
    /// GarraNix and BasicChannelAdminCommands, loaded as /load does and clicked on the nick
    /// menu. The entries that ask with GetDialog (Kick (Why), Ban/Kick (Why), Silence User - Custom
    /// Time, Enter Custom Reason) are not automated.
    /// </summary>
    public class ChannelPluginTests
    {
        /// <summary>
        /// A client with bob and amy selected and the plug-in loaded; the peer sends a line from
        /// bob so the client knows his host, as the ban masks need.
        /// </summary>
        static ExtencibilityManager Start(IrcPeer peer, string plugin)
        {
            ExtencibilityManager em = peer.Connect("#c", "bob", "amy");
            IrcPeer.LoadPlugin(em, plugin);
            peer.Send(":bob!~bob@host.example PRIVMSG #c :hi");
            for (int i = 0; i < 500 && em.Clients[IrcPeer.Server].GetIrcUser("bob") == null; i++)
                Thread.Sleep(10);
            return em;
        }

        [Fact]
        public void GarraNixWarnsBansKicksAndSilences()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = Start(peer, "Shion.GarraNix");
                const string menu = "Channel Help Script";

                IrcPeer.Click(em, menu, "Warn", "No Caps");
                Assert.StartsWith("PRIVMSG #c :bob Please turn off your caps lock.", peer.ReadLine());

                IrcPeer.Click(em, menu, "Kick", "No PM's");
                Assert.Equal("KICK #c bob :Don't PM/Query/DCC/CTCP anyone without first asking their permission in the channel.", peer.ReadLine());
                Assert.StartsWith("KICK #c amy :Don't PM", peer.ReadLine());

                em.NickListView.Items[1].Selected = false;
                IrcPeer.Click(em, menu, "Kick", "Kick");
                Assert.Equal("KICK #c bob", peer.ReadLine());

                IrcPeer.Click(em, menu, "Ban", "Flooding");
                Assert.Equal("MODE #c +b *!*@host.example", peer.ReadLine());
                string reason = peer.ReadLine();
                Assert.StartsWith("PRIVMSG bob :You are currently being banned for: Haven't you heard?", reason);
                Assert.EndsWith("you may appeal it at: http://www.example.com/appeal", reason);

                IrcPeer.Click(em, menu, "Silence User - 15 Minutes");
                Assert.Equal("MODE #c +b *!*@host.example", peer.ReadLine());
                Assert.StartsWith("PRIVMSG bob :Due to your abusive conduct, you have been silenced for 15 mins.", peer.ReadLine());
            }
        }

        [Fact]
        public void BasicChannelAdminCommandsOpsVoicesAndBanKicks()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = Start(peer, "Shion.BasicChannelAdminCommands");

                IrcPeer.Click(em, "Channel Mode Control", "Op");
                Assert.Equal("MODE #c +o bob", peer.ReadLine());
                Assert.Equal("MODE #c +o amy", peer.ReadLine());
                IrcPeer.Click(em, "Channel Mode Control", "Vop");
                Assert.Equal("MODE #c +v bob", peer.ReadLine());
                Assert.Equal("MODE #c +v amy", peer.ReadLine());

                em.NickListView.Items[1].Selected = false;
                IrcPeer.Click(em, "Kick/Ban Control", "Ban/Kick");
                Assert.Equal("MODE #c +b *!*bob@host.example", peer.ReadLine());
                Assert.Equal("KICK #c bob", peer.ReadLine());
            }
        }
    }
}
