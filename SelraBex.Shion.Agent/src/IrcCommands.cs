/*
 * Turns each client action into one raw IRC protocol line and sends it through the inherited
 * WriteLine, which adds CR LF and flushes under the write lock, so nothing here queues, batches or
 * checks arguments. A null argument is concatenated as an empty string. Connect must have run
 * first, since WriteLine writes through the stream writer that Connect creates.
 */
namespace SelraBex.Shion.Agent
{
    /// <summary>
    /// The IRC commands the client and its plug-ins send, each written as one line.
    /// </summary>
    public class IrcCommands : IrcConnection
    {
        public void SendMessage(SendType type, string destination, string message)
        {
            switch (type)
            {
                // The text is wrapped in CTCP \x01 delimiters as an ACTION: SendMessage(Action,
                // "#c", "waves") writes "PRIVMSG #c :\x01ACTION waves\x01", the same form
                // HandleLine in Form1 unwraps on incoming lines.
                case SendType.Action:
                    WriteLine("PRIVMSG " + destination + " :\x01" + "ACTION " + message + "\x01");
                    break;
                case SendType.Notice:
                    WriteLine("NOTICE " + destination + " :" + message);
                    break;
                // Message and any other SendType value send a plain PRIVMSG.
                default:
                    WriteLine("PRIVMSG " + destination + " :" + message);
                    break;
            }
        }

        public void RfcJoin(string channel)
        {
            WriteLine("JOIN " + channel);
        }

        public void RfcPart(string channel, string reason)
        {
            // The reason follows " :" as the trailing parameter, so it may hold spaces.
            WriteLine("PART " + channel + " :" + reason);
        }

        public void RfcKick(string channel, string nick)
        {
            WriteLine("KICK " + channel + " " + nick);
        }

        public void RfcKick(string channel, string nick, string reason)
        {
            // This overload puts the reason in the trailing parameter; the other sends only the
            // channel and nick.
            WriteLine("KICK " + channel + " " + nick + " :" + reason);
        }

        public void RfcWhois(string nick)
        {
            WriteLine("WHOIS " + nick);
        }

        public void RfcQuit(string message)
        {
            WriteLine("QUIT :" + message);
        }

        public void Ban(string channel, string mask)
        {
            // The mask is sent as given; Form1 shows the server's echo of a +b or -b line as
            // "banned" or "unbanned".
            WriteLine("MODE " + channel + " +b " + mask);
        }

        public void Op(string channel, string nick)
        {
            // Each mode method writes one MODE line with a single mode letter and one nick, so
            // every call changes one user.
            WriteLine("MODE " + channel + " +o " + nick);
        }

        public void Deop(string channel, string nick)
        {
            WriteLine("MODE " + channel + " -o " + nick);
        }

        public void Voice(string channel, string nick)
        {
            WriteLine("MODE " + channel + " +v " + nick);
        }

        public void Devoice(string channel, string nick)
        {
            WriteLine("MODE " + channel + " -v " + nick);
        }

        public void Halfop(string channel, string nick, Priority priority)
        {
            WriteLine("MODE " + channel + " +h " + nick);
        }

        public void Dehalfop(string channel, string nick)
        {
            WriteLine("MODE " + channel + " -h " + nick);
        }
    }
}
