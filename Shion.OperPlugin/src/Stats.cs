/*
 * A fixed dialog, kept out of the taskbar and centred on screen, in which a stats letter is picked
 * or typed into a combo box; Send, which is also the accept button so Enter fires it, writes one
 * line to the manager's client.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraBex.Shion.Extencibility;

namespace Shion.OperPlugin
{
    /// <summary>
    /// Sends "STATS &lt;letter&gt;" to the active server; StatsRawCapture writes the replies to
    /// the console.
    /// </summary>
    public class Stats : Form
    {
        private ExtencibilityManager em;
        private ComboBox letter = new ComboBox();

        public Stats(ExtencibilityManager e)
        {
            em = e;
            Label label = new Label();
            label.Text = "Stats letter:";
            label.Location = new Point(12, 15);
            label.Size = new Size(80, 20);
            // The combo box keeps its default editable style, so its text can be any typed letter,
            // not only these five.
            letter.Items.AddRange(new object[] { "G", "s", "k", "o", "u" });
            letter.Location = new Point(95, 12);
            letter.Size = new Size(60, 20);
            Button send = new Button();
            send.Text = "Send";
            send.Location = new Point(165, 11);
            send.Click += new EventHandler(send_Click);
            Controls.Add(label);
            Controls.Add(letter);
            Controls.Add(send);
            AcceptButton = send;
            ClientSize = new Size(252, 46);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Stats";
        }

        private void send_Click(object sender, EventArgs e)
        {
            // The client is looked up by activeServer at each click; an empty box sends STATS with
            // no letter.
            em.Clients[em.activeServer].WriteLine("STATS " + letter.Text);
        }
    }
}
