using System;
using System.Collections.Generic;

namespace SelraBex.Shion.Agent
{
    /// <summary>
    /// What the client has seen of a nick: the ident and host of its last prefix or WHO reply.
    /// </summary>
    public class IrcUser
    {
        public string Ident;
        public string Host;
    }

    /// <summary>
    /// The client: logs in, raises OnRawMessage for every line it reads (on the reader thread), and
    /// keeps the users of each joined channel and the ident and host of each nick it has seen.
    /// </summary>
    public class IrcClient : IrcCommands
    {
        private readonly Dictionary<string, List<string>> channels = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IrcUser> users = new Dictionary<string, IrcUser>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler<IrcEventArgs> OnRawMessage;

        public string Nickname { get; private set; }

        public void Login(string nick, string realname)
        {
            Nickname = nick;
            WriteLine("NICK " + nick);
            WriteLine("USER " + nick + " 0 * :" + realname);
        }

        /// <summary>
        /// The nicks in a joined channel, without their mode signs; empty for a channel not joined.
        /// </summary>
        public string[] GetChannelUsers(string channel)
        {
            lock (channels)
            {
                List<string> nicks;
                return channel != null && channels.TryGetValue(channel, out nicks) ? nicks.ToArray() : new string[0];
            }
        }

        /// <summary>
        /// The ident and host last seen for a nick, or null where none was seen.
        /// </summary>
        public IrcUser GetIrcUser(string nick)
        {
            lock (channels)
            {
                IrcUser user;
                return users.TryGetValue(nick, out user) ? user : null;
            }
        }

        protected override void OnReadLine(IrcMessageData data)
        {
            lock (channels)
            {
                Track(data);
            }
            if (data.RawMessageArray.Length > 2 && data.RawMessageArray[1] == "JOIN" && data.Nick == Nickname)
                WriteLine("WHO " + data.Channel);

            EventHandler<IrcEventArgs> handler = OnRawMessage;
            if (handler != null)
                handler(this, new IrcEventArgs(data));
        }

        private void Track(IrcMessageData data)
        {
            string[] words = data.RawMessageArray;
            if (data.Nick != null)
                users[data.Nick] = new IrcUser { Ident = data.Ident, Host = data.Host };

            if (data.ReplyCode == ReplyCode.RPL_NAMREPLY && data.Message != null)
            {
                foreach (string name in data.Message.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    AddUser(data.Channel, name.TrimStart('~', '&', '@', '%', '+'));
                return;
            }
            if (data.ReplyCode == ReplyCode.RPL_WHOREPLY && words.Length > 7)
            {
                // ":server 352 me #c ident host server nick H :0 name"
                users[words[7]] = new IrcUser { Ident = words[4], Host = words[5] };
                return;
            }
            if (data.ReplyCode != ReplyCode.Null || words.Length < 3 || data.Nick == null)
                return;

            switch (words[1])
            {
                case "JOIN":
                    if (data.Nick == Nickname)
                        channels[data.Channel] = new List<string>();
                    AddUser(data.Channel, data.Nick);
                    break;
                case "PART":
                    RemoveUser(data.Channel, data.Nick);
                    break;
                case "KICK":
                    RemoveUser(data.Channel, words[3]);
                    break;
                case "QUIT":
                    foreach (string channel in new List<string>(channels.Keys))
                        RemoveUser(channel, data.Nick);
                    break;
                case "NICK":
                    string newNick = words[2].TrimStart(':');
                    if (data.Nick == Nickname)
                        Nickname = newNick;
                    foreach (List<string> nicks in channels.Values)
                    {
                        int i = nicks.FindIndex(n => string.Equals(n, data.Nick, StringComparison.OrdinalIgnoreCase));
                        if (i != -1) nicks[i] = newNick;
                    }
                    users[newNick] = users[data.Nick];
                    break;
            }
        }

        private void AddUser(string channel, string nick)
        {
            List<string> nicks;
            if (channel != null && channels.TryGetValue(channel, out nicks) && !nicks.Exists(n => string.Equals(n, nick, StringComparison.OrdinalIgnoreCase)))
                nicks.Add(nick);
        }

        private void RemoveUser(string channel, string nick)
        {
            List<string> nicks;
            if (channel == null || !channels.TryGetValue(channel, out nicks))
                return;
            if (string.Equals(nick, Nickname, StringComparison.OrdinalIgnoreCase))
                channels.Remove(channel);
            else
                nicks.RemoveAll(n => string.Equals(n, nick, StringComparison.OrdinalIgnoreCase));
        }
    }
}
