using System;

namespace SelraBex.Shion.Agent
{
    public enum SendType
    {
        Message,
        Action,
        Notice
    }

    /// <summary>
    /// Lines are written at once, in the order they come; the priority is taken and not queued on.
    /// </summary>
    public enum Priority
    {
        Low,
        Medium,
        High
    }

    /// <summary>
    /// The numeric replies the client and its plug-ins look at, with their numbers. A line that is
    /// not a numeric reply has Null.
    /// </summary>
    public enum ReplyCode
    {
        Null = 0,
        RPL_WELCOME = 1,
        RPL_ENDOFSTATS = 219,
        RPL_WHOISUSER = 311,
        RPL_WHOISSERVER = 312,
        RPL_WHOISIDLE = 317,
        RPL_ENDOFWHOIS = 318,
        RPL_WHOISCHANNELS = 319,
        RPL_WHOREPLY = 352,
        RPL_NAMREPLY = 353
    }

    /// <summary>
    /// One line read from the server, split into its parts.
    /// </summary>
    public class IrcMessageData
    {
        public string RawMessage { get; private set; }
        /// <summary>
        /// The line split on spaces: [0] is the prefix and [1] the command, for a line that has a
        /// prefix.
        /// </summary>
        public string[] RawMessageArray { get; private set; }
        /// <summary>
        /// The text after the first " :", or null where the line has none.
        /// </summary>
        public string Message { get; private set; }
        public ReplyCode ReplyCode { get; private set; }
        public string Nick { get; private set; }
        public string Ident { get; private set; }
        public string Host { get; private set; }
        public string Channel { get; private set; }

        public IrcMessageData(string rawMessage)
        {
            RawMessage = rawMessage;
            RawMessageArray = rawMessage.Split(' ');

            int text = rawMessage.IndexOf(" :", StringComparison.Ordinal);
            if (text != -1)
                Message = rawMessage.Substring(text + 2);

            int code;
            if (RawMessageArray.Length > 1 && RawMessageArray[1].Length == 3 && int.TryParse(RawMessageArray[1], out code))
                ReplyCode = (ReplyCode)code;

            if (rawMessage.StartsWith(":"))
            {
                string prefix = RawMessageArray[0].Substring(1);
                int bang = prefix.IndexOf('!');
                int at = prefix.IndexOf('@');
                if (bang != -1 && at > bang)
                {
                    Nick = prefix.Substring(0, bang);
                    Ident = prefix.Substring(bang + 1, at - bang - 1);
                    Host = prefix.Substring(at + 1);
                }
            }

            // The channel is the first parameter that names one; the text part is looked at only
            // where it is the parameter itself, as in ":bob!b@h JOIN :#c".
            for (int i = 2; i < RawMessageArray.Length; i++)
            {
                string param = RawMessageArray[i];
                bool last = param.StartsWith(":");
                if (last) param = param.Substring(1);
                if (param.StartsWith("#") || param.StartsWith("&"))
                {
                    Channel = param;
                    break;
                }
                if (last) break;
            }
        }
    }

    public class IrcEventArgs : EventArgs
    {
        public IrcMessageData Data { get; private set; }

        public IrcEventArgs(IrcMessageData data)
        {
            Data = data;
        }
    }
}
