/*
 * Adds a channel moderation submenu to the nick-list context menu and sends IRC kicks, bans, timed
 * silences, warnings and help text for the active channel. Plugin.Load registers the plugin's
 * details with the extensibility manager and then constructs ChannelScripts, whose constructor
 * builds the menu tree and wires each item to a click handler. Each handler reads the manager's
 * active server, active channel and nick-list selection when it is clicked, then sends commands
 * through that server's client. The message texts are instance fields built when ChannelScripts is
 * constructed, and some of them take values from a settings file held in a static field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraBex.Shion.Extencibility;
using SelraBex.Shion.Agent;

namespace Shion.GarraNix
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Called with the manager that owns the client UI; registration comes first, then the menu
        /// is built against the same manager.
        /// </summary>
        public void Load(ExtencibilityManager e)
        {
            // The version registered is read from this plugin's own assembly at load time, so
            // changing the assembly version changes what the manager lists.
            e.Plugins.Add("BeltatiaSpe", new ExtencibilityManager.PluginData("Channel Information Scripts", "(C) 2009 Brightfield Software", "Brightfield Software", "Gives you basic ban, kick, and warn scripts.", GetType().Assembly.GetName().Version));

            // The instance is not stored, yet it stays alive: its constructor attaches handler
            // delegates that reference it to menu items placed in e.NickMenu. Each construction
            // adds another copy of the submenu.
            new ChannelScripts(e);
        }
    }

    /// <summary>
    /// Holds the menu handlers and the fixed message texts; every action targets em.activeServer
    /// and em.activeChannel as they are when the item is clicked, not when the menu was built.
    /// </summary>
    public class ChannelScripts
    {

        /// <summary>
        /// Source of the client connections, the nick list whose selection each handler acts on,
        /// and the active server and channel.
        /// </summary>
        private ExtencibilityManager em;

        public ChannelScripts(ExtencibilityManager e)
        {
            em = e;

            // Each item has its Click handler attached before it is added to its parent, and the
            // order of the Add calls below is the order the entries appear on screen.
            ToolStripMenuItem channelScripts = new ToolStripMenuItem("Channel Help Script");
                ToolStripMenuItem help = new ToolStripMenuItem("Help");
                    ToolStripMenuItem howToPmUnregistered = new ToolStripMenuItem("How to PM if Unregistered");
                        howToPmUnregistered.Click += new EventHandler(this.howtopmunregistered_Click);
                    ToolStripMenuItem serverList = new ToolStripMenuItem("Server List");
                        serverList.Click += new EventHandler(this.ServerList_Click);
                    ToolStripMenuItem botPolicy = new ToolStripMenuItem("Bot Policy");
                        botPolicy.Click += new EventHandler(this.BotPolicy_Click);
                    help.DropDown.Items.Add(howToPmUnregistered);
                    help.DropDown.Items.Add(serverList);
                    help.DropDown.Items.Add(botPolicy);
                ToolStripMenuItem warn = new ToolStripMenuItem("Warn");
                    ToolStripMenuItem englishOnly = new ToolStripMenuItem("English Only");
                        englishOnly.Click += new EventHandler(this.EnglishOnly_Click);
                    ToolStripMenuItem noCaps = new ToolStripMenuItem("No Caps");
                        noCaps.Click += new EventHandler(this.NoCaps_Click);
                    ToolStripMenuItem noSpam = new ToolStripMenuItem("No Spam");
                        noSpam.Click += new EventHandler(this.NoSpam_Click);
                    ToolStripMenuItem noPms = new ToolStripMenuItem("No PM's");
                        noPms.Click += new EventHandler(this.NoPms_Click);
                    ToolStripMenuItem changeNick = new ToolStripMenuItem("Change Nick");
                        changeNick.Click += new EventHandler(this.ChangeNick_Click);
                    ToolStripMenuItem badLanguage = new ToolStripMenuItem("Bad Language");
                        badLanguage.Click += new EventHandler(this.BadLanguage_Click);
                    ToolStripMenuItem personalAttacks = new ToolStripMenuItem("Personal Attacks");
                        personalAttacks.Click += new EventHandler(this.PersonalAttacks_Click);
                    ToolStripMenuItem badAttitude = new ToolStripMenuItem("Bad Attitude");
                        badAttitude.Click += new EventHandler(this.BadAttitude_Click);
                    warn.DropDown.Items.Add(englishOnly);
                    warn.DropDown.Items.Add(noCaps);
                    warn.DropDown.Items.Add(noSpam);
                    warn.DropDown.Items.Add(noPms);
                    warn.DropDown.Items.Add(changeNick);
                    warn.DropDown.Items.Add(badLanguage);
                    warn.DropDown.Items.Add(personalAttacks);
                    warn.DropDown.Items.Add(badAttitude);
                // Both silence entries end in the shared Silence method: the fixed one passes 15
                // minutes with the silence text, and the custom one passes the entered minutes
                // with no text.
                ToolStripMenuItem silence15 = new ToolStripMenuItem("Silence User - 15 Minutes");
                    silence15.Click += new EventHandler(this.Silence15_Click);
                ToolStripMenuItem silenceCustom = new ToolStripMenuItem("Silence User - Custom Time");
                    silenceCustom.Click += new EventHandler(this.SilenceCustom_Click);
                ToolStripMenuItem kick = new ToolStripMenuItem("Kick");
                    // This entry reuses the label of its parent; its handler is the only kick that
                    // passes no reason text.
                    ToolStripMenuItem generalKick = new ToolStripMenuItem("Kick");
                        generalKick.Click += new EventHandler(this.GeneralKick_Click);
                    ToolStripMenuItem kickAttitude = new ToolStripMenuItem("Bad Attitude");
                        kickAttitude.Click += new EventHandler(this.BadAttitudeKick_Click);
                    ToolStripMenuItem kickFlooding = new ToolStripMenuItem("Flooding");
                        kickFlooding.Click += new EventHandler(this.FloodingKick_Click);
                    ToolStripMenuItem kickHateSpeech = new ToolStripMenuItem("Hate Speech");
                        kickHateSpeech.Click += new EventHandler(this.HateSpeechKick_Click);
                    ToolStripMenuItem kickNoPms = new ToolStripMenuItem("No PM's");
                        kickNoPms.Click += new EventHandler(this.NoPmsKick_Click);
                    ToolStripMenuItem kickNoSpam = new ToolStripMenuItem("No Spam");
                        kickNoSpam.Click += new EventHandler(this.NoSpamKick_Click);
                    ToolStripMenuItem kickBadNick = new ToolStripMenuItem("Bad Nick");
                        kickBadNick.Click += new EventHandler(this.BadNickKick_Click);
                    ToolStripMenuItem kickBadLanguage = new ToolStripMenuItem("Bad Langauge");
                        kickBadLanguage.Click += new EventHandler(this.BadLanguageKick_Click);
                    ToolStripMenuItem kickPersonalAttacks = new ToolStripMenuItem("Personal Attacks");
                        kickPersonalAttacks.Click += new EventHandler(this.PersonalAttacksKick_Click);
                    ToolStripMenuItem kickCustom = new ToolStripMenuItem("Enter Custom Reason");
                        kickCustom.Click += new EventHandler(this.CustomKick_Click);
                    kick.DropDown.Items.Add(generalKick);
                    // The two separators split the kick list into the plain kick, the fixed
                    // reasons, and the custom-reason entry.
                    kick.DropDown.Items.Add(new ToolStripSeparator());
                    kick.DropDown.Items.Add(kickAttitude);
                    kick.DropDown.Items.Add(kickFlooding);
                    kick.DropDown.Items.Add(kickHateSpeech);
                    kick.DropDown.Items.Add(kickNoPms);
                    kick.DropDown.Items.Add(kickNoSpam);
                    kick.DropDown.Items.Add(kickBadNick);
                    kick.DropDown.Items.Add(kickBadLanguage);
                    kick.DropDown.Items.Add(kickPersonalAttacks);
                    kick.DropDown.Items.Add(new ToolStripSeparator());
                    kick.DropDown.Items.Add(kickCustom);
                // Unlike the kick list, the ban list has no plain entry and no separators, and
                // every ban handler also sends the target a private message that ends with the
                // appeal text.
                ToolStripMenuItem ban = new ToolStripMenuItem("Ban");
                    ToolStripMenuItem banBadAttitude = new ToolStripMenuItem("Bad Attitude");
                        banBadAttitude.Click += new EventHandler(this.BadAttitudeBan_Click);
                    ToolStripMenuItem banFlooding = new ToolStripMenuItem("Flooding");
                        banFlooding.Click += new EventHandler(this.FloodingBan_Click);
                    ToolStripMenuItem banHateSpeech = new ToolStripMenuItem("Hate Speech");
                        banHateSpeech.Click += new EventHandler(this.HateSpeechBan_Click);
                    ToolStripMenuItem banNoSpam = new ToolStripMenuItem("No Spam");
                        banNoSpam.Click += new EventHandler(this.NoSpamBan_Click);
                    ToolStripMenuItem banBadLanguage = new ToolStripMenuItem("Bad Language");
                        banBadLanguage.Click += new EventHandler(this.BadLanguageBan_Click);
                    ToolStripMenuItem banPersonalAttack = new ToolStripMenuItem("Personal Attack");
                        banPersonalAttack.Click += new EventHandler(this.PersonalAttackBan_Click);
                    ToolStripMenuItem banCustom = new ToolStripMenuItem("Enter Custom Reason");
                        banCustom.Click += new EventHandler(this.CustomBan_Click);
                    ban.DropDown.Items.Add(banBadAttitude);
                    ban.DropDown.Items.Add(banFlooding);
                    ban.DropDown.Items.Add(banHateSpeech);
                    ban.DropDown.Items.Add(banNoSpam);
                    ban.DropDown.Items.Add(banBadLanguage);
                    ban.DropDown.Items.Add(banPersonalAttack);
                    ban.DropDown.Items.Add(banCustom);
                // Top-level order: help, warn, separator, the two silence entries, separator,
                // kick, ban.
                channelScripts.DropDown.Items.Add(help);
                channelScripts.DropDown.Items.Add(warn);
                channelScripts.DropDown.Items.Add(new ToolStripSeparator());
                channelScripts.DropDown.Items.Add(silence15);
                channelScripts.DropDown.Items.Add(silenceCustom);
                channelScripts.DropDown.Items.Add(new ToolStripSeparator());
                channelScripts.DropDown.Items.Add(kick);
                channelScripts.DropDown.Items.Add(ban);
                // Adding this one top-level item to the nick menu is what makes the whole tree
                // reachable; no other menu gets it.
                e.NickMenu.Items.Add(channelScripts);
        }

        /// <summary>
        /// Asks for the reason once and applies the same answer to every selected nick; cancelling
        /// the dialog sends nothing, while an empty answer is still sent as the reason.
        /// </summary>
        private void CustomKick_Click(object sender, EventArgs e)
        {
                using GetDialog reason = new GetDialog("Enter the reason for the kick:");
                if (reason.ShowDialog() == DialogResult.OK)
                {
                    // The selection is read after the dialog closes, so it reflects any change
                    // made while the dialog was open; with nothing selected no kick is sent.
                    foreach (ListViewItem nick in em.NickListView.SelectedItems)
                    {
                        // One kick command per nick: three selected nicks give three kicks, all
                        // with the same reason.
                        em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, reason.Answer);
                    }
                }
        }

        /// <summary>
        /// Same dialog flow as the custom kick, but each selected nick is banned and then told the
        /// reason privately.
        /// </summary>
        private void CustomBan_Click(object sender, EventArgs e)
        {
            using GetDialog reason = new GetDialog("Enter the reason for the ban:");
            if (reason.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem nick in em.NickListView.SelectedItems)
                {
                    // The ban mask is built by em.Address from the active server, the nick and 2;
                    // the ban is issued before the private message for each nick.
                    em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                    // With the answer "flooding", the nick receives "You are currently being
                    // banned for: flooding " followed by the appeal text.
                    em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + reason.Answer + " " + appeal);
                }
            }
        }

        /// <summary>
        /// This and the five ban handlers below share one shape: for each selected nick, ban its
        /// mask and then privately send the fixed prefix, a reason field, a space and the appeal
        /// text. Only the reason field differs between them.
        /// </summary>
        private void PersonalAttackBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + attack + " " + appeal);
            }
        }

        private void BadLanguageBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + language + " " + appeal);
            }
        }

        private void NoSpamBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + noSpam + " " + appeal);
            }
        }

        private void HateSpeechBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + nohatespeech + " " + appeal);
            }
        }

        private void FloodingBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + floodingislame + " " + appeal);
            }
        }

        private void BadAttitudeBan_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].Ban(em.activeChannel, em.Address(em.activeServer, nick.Text, 2));
                em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, "You are currently being banned for: " + badAttitude + " " + appeal);
            }
        }

        /// <summary>
        /// This and the kick handlers below send one kick per selected nick with a fixed reason
        /// field as the kick text; nothing is sent when no nick is selected.
        /// </summary>
        private void PersonalAttacksKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, attack);
            }
        }

        private void BadLanguageKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, language);
            }
        }

        private void BadNickKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, badNick);
            }
        }

        private void NoSpamKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, noSpam);
            }
        }

        /// <summary>
        /// The two-argument RfcKick call carries no reason, so this is the one kick with no
        /// explanation.
        /// </summary>
        private void GeneralKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text);
            }
        }

        private void NoPmsKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, nopms);
            }
        }

        private void HateSpeechKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, nohatespeech);
            }
        }

        private void FloodingKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, floodingislame);
            }
        }

        private void BadAttitudeKick_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                em.Clients[em.activeServer].RfcKick(em.activeChannel, nick.Text, badAttitude);
            }
        }

        private void SilenceCustom_Click(object sender, EventArgs e)
        {
            // The silence text names 15 minutes, so a custom time sends no text.
            using GetDialog time = new GetDialog("Enter the number of minutes to silence for:");
            int minutes;
            // The && short-circuits, so the answer is parsed only after OK; an answer such as
            // "ten" fails TryParse and nothing is sent, while zero or negative numbers parse and
            // are passed on as they are.
            if (time.ShowDialog() == DialogResult.OK && int.TryParse(time.Answer, out minutes))
            {
                // A null text makes Silence skip the private message and only ban and schedule the
                // unban.
                Silence(minutes, null);
            }
        }

        private void Silence15_Click(object sender, EventArgs e)
        {
            // 15 minutes becomes 15 * 60000 = 900000 ms in Silence, and the silence field is the
            // text sent privately.
            Silence(15, silence);
        }

        /// <summary>
        /// Bans each selected nick's mask so it cannot speak in the channel, privately sends it the
        /// text if one is given, and lifts the ban once, after the given minutes, on this server.
        /// </summary>
        private void Silence(int minutes, string text)
        {
            foreach (ListViewItem nick in em.NickListView.SelectedItems)
            {
                // The mask is computed once per nick and reused for both the ban and the later -b
                // command, so the mode change names exactly the mask that was banned.
                string mask = em.Address(em.activeServer, nick.Text, 2);
                em.Clients[em.activeServer].Ban(em.activeChannel, mask);
                if (text != null)
                    em.Clients[em.activeServer].SendMessage(SendType.Message, nick.Text, text);
                // One timer per nick: with channel "#help" and 15 minutes the command text is
                // "/mode #help -b " plus the mask, with 900000 as the delay in milliseconds; five
                // selected nicks create five timers.
                new ShionTimer(em, "/mode " + em.activeChannel + " -b " + mask, 1, minutes * 60000);
            }
        }

        /// <summary>
        /// The warn handlers post to the channel, not privately, and prefix the text with the nick
        /// so that user is highlighted. With no nick selected they send nothing, and only the first
        /// one selected is named.
        /// </summary>
        private void BadAttitude_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + badAttitude);
        }

        /// <summary>
        /// Same shape as BadAttitude_Click with a different field appended: selecting "sam" posts
        /// "sam " followed by that text to the channel.
        /// </summary>
        private void PersonalAttacks_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + attack);
        }

        /// <summary>
        /// Only the appended field differs from the warn handlers above; the channel receives the
        /// nick, a space, then the language text.
        /// </summary>
        private void BadLanguage_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + language);
        }

        /// <summary>
        /// Uses the same badNick text the Bad Nick kick sends as its reason, so the warning and the
        /// kick read alike.
        /// </summary>
        private void ChangeNick_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + badNick);
        }

        /// <summary>
        /// Shares the nopms field with NoPmsKick_Click; changing that field changes both the
        /// warning and the kick reason.
        /// </summary>
        private void NoPms_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + nopms);
        }

        /// <summary>
        /// Shares the noSpam field with both the No Spam kick and the No Spam ban.
        /// </summary>
        private void NoSpam_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + noSpam);
        }

        /// <summary>
        /// The nocaps field is used only here; no kick or ban has a caps reason.
        /// </summary>
        private void NoCaps_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + nocaps);
        }

        /// <summary>
        /// The englishonly field is used only by this warning.
        /// </summary>
        private void EnglishOnly_Click(object sender, EventArgs e)
        {
            if (em.NickListView.SelectedItems.Count > 0)
                em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, em.NickListView.SelectedItems[0].Text + " " + englishonly);
        }

        /// <summary>
        /// The help handlers ignore the nick-list selection and post to the active channel even
        /// when no nick is selected.
        /// </summary>
        private void BotPolicy_Click(object sender, EventArgs e)
        {
            // Sent as two separate channel messages, bots1 first, so the policy arrives in reading
            // order.
            em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, bots1);
            em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, bots2);
        }

        private void ServerList_Click(object sender, EventArgs e)
        {
            // The text carries the server-list address that was read from the settings file when
            // this object was built.
            em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, serverslist);
        }

        

        private void howtopmunregistered_Click(object sender, EventArgs e)
        {
            // Posts the same fixed text to the channel whichever nick is selected.
            em.Clients[em.activeServer].SendMessage(SendType.Message, em.activeChannel, howtopmunreg);
        }

        /// <summary>
        /// Field initializers run once per ChannelScripts construction, so the settings values are
        /// read then; edits to the file show up only in a later instance. Both {0} slots take the
        /// same channel value.
        /// </summary>
        private string bots1 = string.Format("Only preapproved bots are allowed to be in {0}. Under no circumstances should auto-announce scripts be used (please make sure you have your scripts string to ignore {0}).", ini.IniReadValue("data", "channel"));
        private string bots2 = string.Format("We are currently not looking for any more bots for the channel. For a list of bots and their purpose, type \u0002what is bots\u0002.");
        /// <summary>
        /// Appended after a space to every ban message, custom ones included, but never to kicks,
        /// warnings or silences.
        /// </summary>
        private string appeal = string.Format("This ban will be removed in 3 hours. If you feel this ban is in error you may appeal it at: {0}", ini.IniReadValue("data", "appealaddress"));
        private string badAttitude = string.Format("Your attitude is not conducive to the desired environment.");
        private string noSpam = string.Format("Spamming is not tolerated here.");
        private string badNick = string.Format("Please change your nick.");
        private string language = string.Format("Please watch your language. We want everyone to feel welcome here");
        private string attack = string.Format("Debate the opinion and never personally attack the person making it.");
        /// <summary>
        /// Used only by the 15-minute silence; the custom silence sends no text at all.
        /// </summary>
        private string silence = string.Format("Due to your abusive conduct, you have been silenced for 15 mins. Once this timeout is over, please follow the simple rules of the channel: If you repeat yourself, post off topic links, talk in caps, are abusive to Robin or others, or use excessive explicit language you won't be able to chat anymore.");
        /// <summary>
        /// The address is filled in from the "serverlistaddress" key of the "data" section.
        /// </summary>
        private string serverslist = string.Format("To obtain the best connection, you should generally find the closest server to you: {0}", ini.IniReadValue("data", "serverlistaddress"));
        /// <summary>
        /// Static, so it is initialized once when the type is first used and before any instance
        /// field initializer runs, even though it appears after the fields that call it.
        /// </summary>
        private static IniFile ini = new IniFile("plugins/ASP_Settings.ini");
        private string howtopmunreg = string.Format("You and the person you would like to PM must be registered or both of you have to do /mode nick -R");
        private string floodingislame = string.Format("Haven't you heard? Flooding is lame as any idiot can do it!");
        /// <summary>
        /// The network name comes from the "network" key of the same "data" section and is used by
        /// both the hate-speech kick and the hate-speech ban.
        /// </summary>
        private string nohatespeech = string.Format("Hate speech isn't tolerated on {0}.", ini.IniReadValue("data", "network"));
        /// <summary>
        /// Shared by the No PM's warning and the No PM's kick.
        /// </summary>
        private string nopms = string.Format("Don't PM/Query/DCC/CTCP anyone without first asking their permission in the channel.");
        private string englishonly = string.Format("Sorry no one can understand you. Most of us only speak English.");
        private string nocaps = string.Format("Please turn off your caps lock. That's the button above your left shift key and next to your A key.");
    }

    public class NetworkOperatorScript
    {
        
    }
}
