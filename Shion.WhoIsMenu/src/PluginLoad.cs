/*
 * Adds a WhoIs submenu to the host's nick list menu that shows the user, server, idle time and
 * channels of the selected nick. Loading registers the plugin's details and builds the menu.
 * Opening the submenu subscribes a handler and sends a WHOIS for the first selected nick on the
 * active server. The reply handler writes the results into the four items, clears the shared whois
 * data and unsubscribes itself.
 */
using System;
using SelraBex.Shion.Extencibility;
using SelraBex.Shion;
using System.Windows.Forms;
namespace Shion.WhoIsMenu
{
    public class Plugin : IPlugin
    {
        public void Load(ExtencibilityManager e)
        {
            e.Plugins.Add("WhoIsPlugin", new ExtencibilityManager.PluginData("Who Is Menu Plugin" , "(C) 2009 SelraBex Systems", "SelraBex Systems", "Allows you to whois a user using a menu", GetType().Assembly.GetName().Version));
            // The instance is not stored; the menu keeps it reachable through the DropDownOpening
            // handler it attaches.
            new WhoIsMenu(e);
        }
    }

    public class WhoIsMenu
    {
        ExtencibilityManager em;
        /// <summary>
        /// These items are fields so the reply handler can rewrite their text later; until the
        /// first reply, they show "Getting Data".
        /// </summary>
        ToolStripMenuItem user = new ToolStripMenuItem("User: Getting Data");
        ToolStripMenuItem server = new ToolStripMenuItem("Server: Getting Data");
        ToolStripMenuItem idle = new ToolStripMenuItem("Idle: Getting Data");
        ToolStripMenuItem channels = new ToolStripMenuItem("Channels: Getting Data");
        public WhoIsMenu(ExtencibilityManager e)
        {
            em = e;
            ToolStripMenuItem whois = new ToolStripMenuItem("WhoIs");
            whois.DropDown.Items.Add(user);
            whois.DropDown.Items.Add(server);
            whois.DropDown.Items.Add(idle);
            whois.DropDown.Items.Add(channels);
            whois.DropDownOpening += new EventHandler(whois_DropDownOpening);
            em.NickMenu.Items.Add(whois);
        }
        

        void whois_DropDownOpening(object sender, EventArgs e)
        {
            // The handler is subscribed on each opening and removes itself after one reply.
            em.WhoIsHandler += new ExtencibilityManager.WhoIsEventHandler(em_WhoIsHandler);
            em.WhoIsData.Handled = true;
            try
            {
                // If no nick is selected, SelectedItems[0] throws ArgumentOutOfRangeException,
                // which is caught below.
                em.Clients[em.activeServer].RfcWhois(em.NickListView.SelectedItems[0].Text);
            }
            catch (ArgumentOutOfRangeException)
            {
                // No request went out, so no reply will take the handler or the flag back.
                em.WhoIsHandler -= new ExtencibilityManager.WhoIsEventHandler(em_WhoIsHandler);
                em.WhoIsData.Handled = false;
            }
        }

        void em_WhoIsHandler(object sender)
        {
            PluginSupport.Invoke(new Action(() =>
                {
                    user.Text = "User: " + em.WhoIsData.WhoIsUser;
                }));
            PluginSupport.Invoke(new Action(() =>
                {
                    server.Text = "Server: " + em.WhoIsData.WhoIsServer;
                }));
            PluginSupport.Invoke(new Action(() =>
            {
                idle.Text = "Idle: " + em.WhoIsData.WhoIsIdle;
            }));
            PluginSupport.Invoke(new Action(() =>
            {
                channels.Text = "Channels: " + em.WhoIsData.WhoIsChannels;
            }));
            // The shared data is cleared and the handler unsubscribed, so a later reply is not
            // written into this menu.
            em.WhoIsData.CleanUpWhoIsData();
            em.WhoIsHandler -= new ExtencibilityManager.WhoIsEventHandler(em_WhoIsHandler);
        }
    }
}
