/*
 * The main window loads Config from Shion.xml, builds the tab, nick list and input controls, hands
 * the single IrcClient to the ExtencibilityManager, then connects on a background thread once the
 * form has loaded. Lines the client reads arrive on its reader thread and are moved with
 * BeginInvoke to HandleLine on the UI thread, which runs the plug-in hooks, shows the line through
 * the theme and refreshes the nick list. Typed text starting with "/" goes to the Executer; other
 * text becomes a PRIVMSG to the active channel. Each tab's text box is kept in windows by its
 * name, the console's under the server host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;

namespace SelraBex.Shion
{
    /// <summary>
    /// The main window: a console tab for the server and a tab for each channel joined, the active
    /// channel's nick list, and a one-line input.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// A relative path, so it is resolved against the current working directory.
        /// </summary>
        private const string ConfigFile = "Shion.xml";
        /// <summary>
        /// Shared by the whole process; the constructor replaces these defaults with the file's
        /// values when the file exists.
        /// </summary>
        public static Config config = new Config();

        private ExtencibilityManager em;
        private IrcClient client = new IrcClient();
        /// <summary>
        /// Set once from config.Host; it names the console tab, the client's key in the manager and
        /// em.activeServer, so a later change of config.Host does not affect this window's
        /// connection.
        /// </summary>
        private string server;
        private TabControl tabs = new TabControl();
        private ListView nickList = new ListView();
        private ContextMenuStrip nickMenu = new ContextMenuStrip();
        private TextBox input = new TextBox();
        /// <summary>
        /// Names are compared without case, as in the client's channel dictionary.
        /// </summary>
        private Dictionary<string, TextBox> windows = new Dictionary<string, TextBox>(StringComparer.OrdinalIgnoreCase);

        public Form1()
        {
            if (File.Exists(ConfigFile))
                using (FileStream file = File.OpenRead(ConfigFile))
                    config = (Config)new XmlSerializer(typeof(Config)).Deserialize(file);
            server = config.Host;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
            ToolStripMenuItem configEditor = new ToolStripMenuItem("Config Editor");
            configEditor.Click += new EventHandler(configEditor_Click);
            tools.DropDownItems.Add(configEditor);
            menu.Items.Add(tools);
            tabs.Dock = DockStyle.Fill;
            tabs.SelectedIndexChanged += new EventHandler(tabs_SelectedIndexChanged);
            nickList.Dock = DockStyle.Right;
            nickList.View = View.List;
            nickList.Width = 150;
            nickList.ContextMenuStrip = nickMenu;
            input.Dock = DockStyle.Bottom;
            input.KeyDown += new KeyEventHandler(input_KeyDown);
            Controls.Add(tabs);
            Controls.Add(nickList);
            Controls.Add(input);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(800, 500);
            Text = "Shion";
            Load += new EventHandler(Form1_Load);
            FormClosing += new FormClosingEventHandler(Form1_FormClosing);

            em = new ExtencibilityManager(new Dictionary<string, IrcClient> { { server, client } });
            em.NickMenu = nickMenu;
            em.NickListView = nickList;
            // Plug-in console output is drawn with the theme's "echo" kind; Show falls back to the
            // console when s names no window.
            em.ConsoleWriting += (s, message) => Show(s, "echo", message);
            // The console tab exists before any line can arrive, so Show's fallback to
            // windows[server] always finds a box.
            AddWindow(server);
            // BeginInvoke needs the window handle, which exists by the time Load starts the
            // connection.
            client.OnRawMessage += (sender, e) => BeginInvoke(new Action(() => HandleLine(e)));
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Connecting blocks on name lookup and TCP, so it runs off the UI thread.
            new Thread(Connect) { IsBackground = true }.Start();
        }

        public static void SaveConfig()
        {
            // File.Create truncates an existing file, so the whole current config replaces it.
            using (FileStream file = File.Create(ConfigFile))
                new XmlSerializer(typeof(Config)).Serialize(file, config);
        }

        private void Connect()
        {
            try
            {
                client.Connect(server, config.Port);
                // The nick is also sent as the real name.
                client.Login(config.Nick, config.Nick);
            }
            catch (Exception ex)
            {
                // Errors from connecting or logging in are shown in the console through the UI
                // thread.
                BeginInvoke(new Action(() => Show(server, "error", ex.Message)));
            }
        }

        private void AddWindow(string name)
        {
            TabPage page = new TabPage(name);
            // The console's tab has no channel.
            page.Tag = name == server ? null : name;
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            page.Controls.Add(text);
            tabs.TabPages.Add(page);
            windows[name] = text;
            // Calling the handler directly keeps em.activeChannel and the nick list in step with
            // the new tab whether or not the selection raised the event.
            tabs.SelectedTab = page;
            tabs_SelectedIndexChanged(tabs, EventArgs.Empty);
        }

        /// <summary>
        /// Draws one line through the theme and LineParser; the HTML it gives is shown as plain text,
        /// its tags removed and its entities decoded.
        /// </summary>
        private void Show(string window, params string[] fields)
        {
            TextBox text;
            // A null window, as for the console or a private message with no channel, or a name
            // with no tab, falls back to the console.
            if (window == null || !windows.TryGetValue(window, out text))
                text = windows[server];
            // Each caller passes a kind such as "join" or "echo" first, then its values.
            string html = LineParser.ParseToSpan(em.GetTheme(config.Theme).ParseData(fields));
            // Tags are removed before entities are decoded: "<span>a &amp; b</span>" shows as "a &
            // b".
            text.AppendText(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")) + Environment.NewLine);
        }

        private void RefreshNickList()
        {
            nickList.Items.Clear();
            // The console's null channel and a channel no longer joined give an empty array, so
            // the list is just cleared.
            foreach (string nick in client.GetChannelUsers(em.activeChannel))
                nickList.Items.Add(nick);
        }

        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            em.activeServer = server;
            // Tag holds the channel name, or null for the console tab.
            em.activeChannel = tabs.SelectedTab == null ? null : (string)tabs.SelectedTab.Tag;
            RefreshNickList();
        }

        private void input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || input.Text == "")
                return;
            // Keeps the Enter key from reaching the text box.
            e.SuppressKeyPress = true;
            string line = input.Text;
            input.Clear();
            if (line.StartsWith("/"))
            {
                // Only /me is echoed here, since the client does not receive its own messages back
                // from the server; Substring(4) drops "/me ".
                Executer.Execute(em, line, em.activeServer);
                if (line.StartsWith("/me "))
                    Show(em.activeChannel, "ownaction", client.Nickname, line.Substring(4));
            }
            else if (em.activeChannel != null)
            {
                // Plain text typed on the console tab, where activeChannel is null, is discarded.
                client.SendMessage(SendType.Message, em.activeChannel, line);
                Show(em.activeChannel, "ownmessage", client.Nickname, line);
            }
        }

        private void configEditor_Click(object sender, EventArgs e)
        {
            new ConfigEditor().ShowDialog();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // QUIT goes out before the socket is closed so the server receives the reason; closing
            // ends the reader thread.
            if (client.IsConnected)
            {
                client.RfcQuit("Shion");
                client.Disconnect();
            }
        }

        /// <summary>
        /// Handles one line the client read, on this window's thread.
        /// </summary>
        private void HandleLine(IrcEventArgs e)
        {
            IrcMessageData data = e.Data;
            string[] words = data.RawMessageArray;
            // Raw hooks see every line first, including PINGs and lines the switch ignores.
            foreach (OnRaw raw in em.OnRaw.Values)
                raw.Execute(e, em);

            // Server lines carry a prefix, so [1] is the command; a PING has its command in [0]
            // and falls to default.
            switch (words.Length > 1 ? words[1] : "")
            {
                case "PRIVMSG":
                case "NOTICE":
                    // A private message has no channel, so its sender stands in as the target
                    // plug-ins see.
                    string target = data.Channel ?? data.Nick;
                    string message = data.Message ?? "";
                    Dictionary<string, OnCommand> hooks = em.OnMessage;
                    string kind = "message";
                    if (words[1] == "NOTICE")
                    {
                        hooks = em.OnNotice;
                        kind = "notice";
                    }
                    else if (message.StartsWith("\x01" + "ACTION ") && message.EndsWith("\x01"))
                    {
                        // "\x01ACTION waves\x01" is 14 chars; Substring(8, 14 - 9) skips
                        // "\x01ACTION " and the closing \x01 to give "waves".
                        message = message.Substring(8, message.Length - 9);
                        hooks = em.OnAction;
                        kind = "action";
                    }
                    // A line from a server has no nick!ident@host prefix, so its bare prefix name
                    // is shown instead.
                    Show(data.Channel, kind, data.Nick ?? words[0].TrimStart(':'), message);
                    Dictionary<string, string> vars = new Dictionary<string, string>();
                    vars.Add("server", server);
                    vars.Add("channel", target);
                    vars.Add("nick", data.Nick);
                    vars.Add("message", message);
                    // Hooks run after the line is shown; the return skips the nick list refresh,
                    // as messages change no users.
                    foreach (OnCommand hook in hooks.Values)
                        hook.Execute(message.Split(' '), vars, em, e);
                    return;
                case "JOIN":
                    // Only the client's own join opens a tab; by then the client has already made
                    // the channel's nick list, since it tracks the line before raising
                    // OnRawMessage.
                    if (data.Nick == client.Nickname && !windows.ContainsKey(data.Channel))
                        AddWindow(data.Channel);
                    Show(data.Channel, "join", data.Nick, data.Channel, data.Ident + "@" + data.Host);
                    break;
                case "PART":
                    Show(data.Channel, "part", data.Nick, data.Channel);
                    break;
                case "KICK":
                    // words[3] is the kicked nick and data.Nick the kicker.
                    Show(data.Channel, "kicked", data.Nick, words[3], data.Message ?? "");
                    break;
                case "QUIT":
                    // QUIT and NICK lines name no channel, so they go to the console.
                    Show(server, "quit", data.Nick, data.Message ?? "", data.Ident + "@" + data.Host);
                    break;
                case "NICK":
                    // The new nick may carry a leading ':'.
                    Show(server, "nickchange", data.Nick, words[2].TrimStart(':'));
                    break;
                case "TOPIC":
                    Show(data.Channel, "topicchanged", data.Nick, data.Message ?? "");
                    // Returns rather than breaks: a topic changes no users, so the nick list is
                    // left as it is.
                    return;
                case "MODE":
                    // Everything after the target as one string: ":bob!b@h MODE #c +o alice" gives
                    // "+o alice".
                    string modes = string.Join(" ", words, 3, words.Length - 3).TrimStart(':');
                    // Only a +b or -b with a mask shows as a ban; any other mode string, the own
                    // user modes included, shows as modechange.
                    if (data.Channel != null && words.Length > 4 && (words[3] == "+b" || words[3] == "-b"))
                        Show(data.Channel, words[3] == "+b" ? "banned" : "unbanned", data.Nick, words[4]);
                    else
                        Show(data.Channel, "modechange", data.Nick ?? words[0].TrimStart(':'), modes);
                    return;
                case "ERROR":
                    Show(server, "error", data.Message ?? data.RawMessage);
                    return;
                // For ":srv 353 me = #c :a b" the echo is "= #c a b"; a line with no reply code
                // shows its text part, or the whole line where it has none.
                default:
                    // A numeric reply shows its parameters after the own nick, then its text.
                    if (!HandleWhoIs(data) && words[0] != "PING")
                        Show(server, "echo", data.ReplyCode == 0 ? data.Message ?? data.RawMessage
                            : Regex.Replace(data.RawMessage, "^(?:\\S+ ){3}((?:[^: ]\\S* )*):?", "$1"));
                    // JOIN waits for 001, since a server takes it only after registration.
                    if (data.ReplyCode == ReplyCode.RPL_WELCOME)
                        client.RfcJoin(config.Channel);
                    // Of the replies, only NAMES changes the users.
                    if (data.ReplyCode != ReplyCode.RPL_NAMREPLY)
                        return;
                    // NAMES lines break out so the nick list shows the names the client just
                    // added.
                    break;
            }
            // Reached after JOIN, PART, KICK, QUIT, NICK and NAMES lines.
            RefreshNickList();
        }

        /// <summary>
        /// Fills em.WhoIsData from the whois replies and raises WhoIsHandler at their end. Returns
        /// whether the line is kept out of the console, as it is while a plug-in handles the whois.
        /// </summary>
        private bool HandleWhoIs(IrcMessageData data)
        {
            string[] words = data.RawMessageArray;
            switch (data.ReplyCode)
            {
                case ReplyCode.RPL_WHOISUSER:
                    // A 311 reply reads ":srv 311 me nick ident host * :real name", so words[3] to
                    // words[5] give nick!ident@host and the text gives the real name.
                    em.WhoIsData.WhoIsUser = words[3] + "!" + words[4] + "@" + words[5] + " (" + data.Message + ")";
                    break;
                case ReplyCode.RPL_WHOISSERVER:
                    // A 312 reply carries the server name in words[4].
                    em.WhoIsData.WhoIsServer = words[4];
                    break;
                case ReplyCode.RPL_WHOISIDLE:
                    // A 317 reply carries the idle seconds in words[4].
                    em.WhoIsData.WhoIsIdle = words[4] + " seconds";
                    break;
                case ReplyCode.RPL_WHOISCHANNELS:
                    em.WhoIsData.WhoIsChannels = data.Message;
                    break;
                case ReplyCode.RPL_ENDOFWHOIS:
                    // Handled is read before RaiseWhoIs so the end line follows the other replies,
                    // then reset so the next whois shows unless a plug-in sets it again.
                    bool handled = em.WhoIsData.Handled;
                    em.RaiseWhoIs();
                    em.WhoIsData.Handled = false;
                    return handled;
                default:
                    return false;
            }
            // The partial replies stay out of the console while Handled is set.
            return em.WhoIsData.Handled;
        }
    }
}
