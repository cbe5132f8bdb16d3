/*
 * Tests of the IRC client against the loopback IrcPeer: each command's exact wire line, the PONG
 * answer to PING and the raw-line event, parsing of single lines by IrcMessageData, and the
 * channel user list kept from names, WHO, join, part, nick and kick lines.
 */
using System.Threading;
using SelraBex.Shion.Agent;
using Xunit;

namespace Shion.Tests
{
    public class AgentTests
    {
        [Fact]
        public void CommandsWriteTheirLines()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                IrcClient client = (IrcClient)peer.Connect("#c").Clients[IrcPeer.Server];
                client.Login("me", "Me");
                client.SendMessage(SendType.Message, "#c", "hi there");
                client.SendMessage(SendType.Action, "#c", "waves");
                client.SendMessage(SendType.Notice, "bob", "psst");
                client.RfcJoin("#d");
                client.RfcPart("#d", "bye now");
                client.RfcKick("#c", "bob");
                client.RfcKick("#c", "bob", "go away");
                client.Ban("#c", "*!*@h");
                client.Op("#c", "bob");
                client.Deop("#c", "bob");
                client.Voice("#c", "bob");
                client.Devoice("#c", "bob");
                client.Halfop("#c", "bob", Priority.High);
                client.Dehalfop("#c", "bob");
                client.RfcWhois("bob");
                // Lines are read back in call order: Login gives NICK then USER, an action is
                // wrapped in CTCP \x01 bytes, and a kick without a reason has no trailing part.
                foreach (string line in new[] { "NICK me", "USER me 0 * :Me", "PRIVMSG #c :hi there", "PRIVMSG #c :\x01" + "ACTION waves\x01",
                    "NOTICE bob :psst", "JOIN #d", "PART #d :bye now", "KICK #c bob", "KICK #c bob :go away", "MODE #c +b *!*@h",
                    "MODE #c +o bob", "MODE #c -o bob", "MODE #c +v bob", "MODE #c -v bob", "MODE #c +h bob", "MODE #c -h bob", "WHOIS bob" })
                    Assert.Equal(line, peer.ReadLine());
            }
        }

        [Fact]
        public void PingIsAnsweredAndEveryLineRaised()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                IrcClient client = (IrcClient)peer.Connect("#c").Clients[IrcPeer.Server];
                int raised = 0;
                // The handler may run on a thread other than the test's, hence Interlocked and the
                // SpinUntil wait of up to 2000 ms after the PONG is seen.
                client.OnRawMessage += (s, e) => Interlocked.Increment(ref raised);
                peer.Send("PING :irc.example");
                Assert.Equal("PONG :irc.example", peer.ReadLine());
                SpinWait.SpinUntil(() => raised == 1, 2000);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void LinesAreParsed()
        {
            IrcMessageData numeric = new IrcMessageData(":irc.example 219 me s :End of STATS report");
            Assert.Equal(ReplyCode.RPL_ENDOFSTATS, numeric.ReplyCode);
            Assert.Equal("End of STATS report", numeric.Message);
            // The prefix is a server name with no ! part, so no nick is parsed from it.
            Assert.Null(numeric.Nick);

            IrcMessageData message = new IrcMessageData(":bob!~b@host.example PRIVMSG #c :hello: there");
            Assert.Equal(ReplyCode.Null, message.ReplyCode);
            Assert.Equal("PRIVMSG", message.RawMessageArray[1]);
            Assert.Equal("hello: there", message.Message);
            // A colon inside the trailing text stays in Message; the prefix splits into nick,
            // ident and host at ! and @.
            Assert.Equal(new[] { "bob", "~b", "host.example", "#c" }, new[] { message.Nick, message.Ident, message.Host, message.Channel });

            IrcMessageData join = new IrcMessageData(":bob!~b@host.example JOIN :#c");
            Assert.Equal("#c", join.Channel);
            Assert.Equal("#c", join.Message);

            // A MODE line has no trailing text, so Message is null; the channel comes from the
            // target, never from a # inside the message text.
            IrcMessageData mode = new IrcMessageData(":op!o@h MODE #c +o bob");
            Assert.Null(mode.Message);
            Assert.Equal("#c", mode.Channel);
            Assert.Null(new IrcMessageData(":bob!b@h PRIVMSG me :see #c").Channel);
        }

        [Fact]
        public void ChannelUsersAndHostsAreKept()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                IrcClient client = (IrcClient)peer.Connect("#c").Clients[IrcPeer.Server];
                client.Login("me", "Me");
                peer.ReadLine();
                peer.ReadLine();
                peer.Send(":me!m@mine JOIN :#c");
                // The client's own JOIN makes it ask the server for the channel's WHO list.
                Assert.Equal("WHO #c", peer.ReadLine());
                peer.Send(":irc 353 me = #c :@me +bob ann");
                peer.Send(":irc 352 me #c ~b host.example irc bob H :0 Bob");
                peer.Send(":cat!c@cathost JOIN :#c");
                peer.Send(":ann!a@annhost PART #c :bye");
                peer.Send(":bob!~b@host.example NICK :rob");
                peer.Send(":me!m@mine KICK #c cat :out");
                // The PONG to this PING is the marker that every line sent before it has been
                // handled.
                peer.Send("PING :done");
                peer.ReadLine();
                // Worked through: the names reply gives me, bob and ann with @ and + stripped, cat
                // joins and is kicked, ann parts, bob becomes rob; asking for #C shows the channel
                // name is matched without case.
                Assert.Equal(new[] { "me", "rob" }, client.GetChannelUsers("#C"));
                // Host and ident from the WHO reply carry over the nick change.
                Assert.Equal("host.example", client.GetIrcUser("rob").Host);
                Assert.Equal("~b", client.GetIrcUser("rob").Ident);

                // The client's own part clears the channel's whole list.
                peer.Send(":me!m@mine PART #c");
                peer.Send("PING :done");
                peer.ReadLine();
                Assert.Empty(client.GetChannelUsers("#c"));
            }
        }
    }
}
