/*
 * Owns the TCP link to the server: Connect opens the socket, wraps its stream in a UTF-8 reader
 * and writer, and starts a background thread that reads lines until the stream ends or fails. Each
 * line is answered with PONG when it is a PING, then passed to OnReadLine, which subclasses
 * override and which runs on that reader thread. WriteLine can be called from any thread, since
 * writes are serialized by a lock.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SelraBex.Shion.Agent
{
    /// <summary>
    /// A TCP connection to an IRC server: lines are written with CR LF, and a reader thread reads
    /// the server's lines, answers PING with PONG and hands every line on to OnReadLine.
    /// </summary>
    public class IrcConnection
    {
        private TcpClient tcp;
        private StreamReader reader;
        private StreamWriter writer;
        /// <summary>
        /// Serializes writers, so the reader thread's PONG and commands from the window's thread
        /// cannot interleave within a line.
        /// </summary>
        private readonly object writeLock = new object();

        public bool IsConnected
        {
            get { return tcp != null && tcp.Connected; }
        }

        public void Connect(string host, int port)
        {
            tcp = new TcpClient(host, port);
            // false turns off the byte order mark the writer would otherwise send ahead of the
            // first line.
            Encoding utf8 = new UTF8Encoding(false);
            reader = new StreamReader(tcp.GetStream(), utf8);
            writer = new StreamWriter(tcp.GetStream(), utf8);
            Thread listener = new Thread(Listen);
            // Background, so the blocking ReadLine does not keep the process alive after the
            // window closes.
            listener.IsBackground = true;
            listener.Start();
        }

        public void Disconnect()
        {
            if (tcp != null)
                tcp.Close();
        }

        public void WriteLine(string data)
        {
            lock (writeLock)
            {
                writer.Write(data + "\r\n");
                writer.Flush();
            }
        }

        private void Listen()
        {
            try
            {
                string line;
                // A null from ReadLine means the server closed the stream; an IOException or
                // ObjectDisposedException, as from a closed socket, also just ends the thread.
                while ((line = reader.ReadLine()) != null)
                {
                    // The PONG goes out before any handler runs, and the PING line still reaches
                    // OnReadLine.
                    if (line.StartsWith("PING "))
                        WriteLine("PONG " + line.Substring(5));
                    OnReadLine(new IrcMessageData(line));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected virtual void OnReadLine(IrcMessageData data)
        {
        }
    }
}
