using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;

namespace Shion.Tests
{
    /// <summary>
    /// The server side of a test: a TcpListener on loopback that takes one client and reads and
    /// writes its lines.
    /// </summary>
    public sealed class IrcPeer : IDisposable
    {
        public const string Server = "testserver";
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient connection;
        private StreamWriter writer;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public IrcPeer()
        {
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Accept()
        {
            connection = listener.AcceptTcpClient();
            StreamReader reader = new StreamReader(connection.GetStream(), new UTF8Encoding(false));
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) lines.Add(line);
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            writer = new StreamWriter(connection.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
        }

        /// <summary>
        /// The next line the client wrote, or null after 5 seconds; the UI thread's messages are
        /// handled while it waits, so a window on this thread goes on working.
        /// </summary>
        public string ReadLine()
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            string line;
            while (!lines.TryTake(out line, 10))
            {
                if (DateTime.Now > end) return null;
                Application.DoEvents();
            }
            return line;
        }

        public void Send(string line)
        {
            writer.WriteLine(line);
        }

        public void Dispose()
        {
            if (connection != null) connection.Close();
            listener.Stop();
        }

        /// <summary>
        /// A client connected to this peer, in a manager whose active server and channel are set
        /// and whose nick list holds the given nicks, all selected.
        /// </summary>
        public ExtencibilityManager Connect(string channel, params string[] selectedNicks)
        {
            IrcClient client = new IrcClient();
            client.Connect("127.0.0.1", Port);
            Accept();
            ExtencibilityManager em = new ExtencibilityManager(new Dictionary<string, IrcClient> { { Server, client } });
            em.activeServer = Server;
            em.activeChannel = channel;
            em.NickMenu = new ContextMenuStrip();
            em.NickListView = new ListView();
            // Mono's ListView reports its selection only once the control is created.
            em.NickListView.CreateControl();
            foreach (string nick in selectedNicks)
                em.NickListView.Items.Add(nick).Selected = true;
            return em;
        }

        /// <summary>
        /// The folder the program runs from (bin/ at the root), made the working directory, as the
        /// program's start has it.
        /// </summary>
        public static string ProgramFolder()
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));
            Environment.CurrentDirectory = bin;
            return bin;
        }

        /// <summary>
        /// Clicks the nick menu's entry found by its texts, submenu by submenu.
        /// </summary>
        public static void Click(ExtencibilityManager em, params string[] texts)
        {
            ToolStripItemCollection items = em.NickMenu.Items;
            ToolStripMenuItem item = null;
            foreach (string text in texts)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        /// <summary>
        /// Loads a plug-in from bin/plugins as /load does.
        /// </summary>
        public static void LoadPlugin(ExtencibilityManager em, string name)
        {
            em.RegisterNewPlugin(Path.Combine(ProgramFolder(), "plugins", name + ".dll"));
        }
    }
}
