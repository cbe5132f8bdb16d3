/*
 * Adds two submenus to the host's nick-list context menu, one for kick and ban actions and one for
 * op, halfop and voice changes, and sends the matching client command for each nick selected in
 * the nick list. Load creates a BasicChannelAdminCommands, whose constructor does all the menu
 * wiring. Each handler reads the manager's active server and active channel when it runs, so
 * commands go to whatever channel is current at click time, not at load time.
 */
using System;
using SelraBex.Shion.Extencibility;
using System.Windows.Forms;
using SelraBex.Shion.Agent;

namespace Shion.BasicChannelAdminCommands
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Entry point called by the host; the new object is not stored here, but the menu items
        /// hold its Click handlers, so it stays reachable through the nick menu.
        /// </summary>
        public void Load(ExtencibilityManager e)
        {
            new BasicChannelAdminCommands(e);
        }
    }

    public class BasicChannelAdminCommands
    {
        /// <summary>
        /// Manager captured in the constructor; every handler reaches the nick list view, clients,
        /// active server and active channel through it.
        /// </summary>
        ExtencibilityManager em = null;

        public BasicChannelAdminCommands(ExtencibilityManager e)
        {
            this.em = e;

            // Parent menus; the items built below become their drop-down entries, and both parents
            // are added to the nick menu only after they are filled.
            ToolStripMenuItem kick = new ToolStripMenuItem("Kick/Ban Control");
            ToolStripMenuItem op = new ToolStripMenuItem("Channel Mode Control");

            ToolStripMenuItem Kick = new ToolStripMenuItem("Kick");
            Kick.Click += new EventHandler(kick_Click);

            ToolStripMenuItem KickWhy = new ToolStripMenuItem("Kick (Why)");
            KickWhy.Click += new EventHandler(kickwhy_Click);

            ToolStripMenuItem Ban = new ToolStripMenuItem("Ban");
            Ban.Click += new EventHandler(ban_Click);

            ToolStripMenuItem BanKick = new ToolStripMenuItem("Ban/Kick");
            BanKick.Click += new EventHandler(bankick_Click);

            ToolStripMenuItem BanKickWhy = new ToolStripMenuItem("Ban/Kick (Why)");
            BanKickWhy.Click += new EventHandler(bankickwhy_Click);

            kick.DropDown.Items.Add(Kick);
            kick.DropDown.Items.Add(KickWhy);
            kick.DropDown.Items.Add(Ban);
            kick.DropDown.Items.Add(BanKick);
            kick.DropDown.Items.Add(BanKickWhy);

            ToolStripMenuItem optOp = new ToolStripMenuItem("Op");
            optOp.Click += new EventHandler(op_Click);

            ToolStripMenuItem optDeop = new ToolStripMenuItem("Deop");
            optDeop.Click += new EventHandler(deop_Click);

            ToolStripMenuItem optHop = new ToolStripMenuItem("Hop");
            optHop.Click += new EventHandler(hop_Click);

            ToolStripMenuItem optDehop = new ToolStripMenuItem("Dehop");
            optDehop.Click += new EventHandler(dehop_Click);

            ToolStripMenuItem optVop = new ToolStripMenuItem("Vop");
            optVop.Click += new EventHandler(vop_Click);

            ToolStripMenuItem optDevop = new ToolStripMenuItem("Devop");
            optDevop.Click += new EventHandler(devop_Click);

            op.DropDown.Items.Add(optOp);
            op.DropDown.Items.Add(optDeop);
            op.DropDown.Items.Add(optHop);
            op.DropDown.Items.Add(optDehop);
            op.DropDown.Items.Add(optVop);
            op.DropDown.Items.Add(optDevop);

            // Appended to the existing nick context menu, so they appear after any items already
            // in it.
            e.NickMenu.Items.Add(kick);
            e.NickMenu.Items.Add(op);
        }

        private void devop_Click(object sender, EventArgs e)
        {
            // Uses each selected list item's Text as the nick; with no selection the loop does
            // nothing and no command is sent.
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Devoice(em.activeChannel, nick.Text);
        }

        private void vop_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Voice(em.activeChannel, nick.Text);
        }

        private void dehop_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Dehalfop(em.activeChannel, nick.Text);
        }

        private void hop_Click(object sender, EventArgs e)
        {
            // Unlike the other mode handlers, this passes Priority.High to the client call.
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Halfop(em.activeChannel, nick.Text, Priority.High);
        }

        private void deop_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Deop(em.activeChannel, nick.Text);
        }

        private void op_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Op(em.activeChannel, nick.Text);
        }

        private void kickwhy_Click(object sender, EventArgs e)
        {
            // The reason is asked once and reused for every selected nick; if the dialog returns
            // anything but OK, nobody is kicked.
            GetDialog why = new GetDialog("Enter the reason for the kick:");
            if (why.ShowDialog() == DialogResult.OK)
                foreach (ListViewItem nick in em.NickListView.SelectedItems)
                    em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, why.Answer);
        }

        private void kick_Click(object sender, EventArgs e)
        {
            // Uses the two-argument RfcKick, so no reason text goes with the kick.
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text);
        }

        private void bankickwhy_Click(object sender, EventArgs e)
        {
            GetDialog why = new GetDialog("Enter the reason for the kick:");
            if (why.ShowDialog() == DialogResult.OK)
                foreach (ListViewItem nick in em.NickListView.SelectedItems)
                {
                    // For each nick the ban is sent before the kick, and its target is what
                    // em.Address returns for the active server, the nick and 1, not the bare nick.
                    em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 1));
                    em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, why.Answer);
                }
        }

        private void bankick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                // The same ban-then-kick pair as the reasoned handler, but the kick carries no
                // reason.
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 1));
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text);
            }
        }

        private void ban_Click(object sender, EventArgs e)
        {
            // No kick follows the ban here, unlike the two Ban/Kick handlers.
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 1));
        }
    }
}
