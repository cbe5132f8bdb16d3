/*
 * Builds an "Oper Menu" for the nick-list context menu and turns its clicks into raw server
 * commands written to the active server's client. The commands include shun, kill, gline, gzline,
 * chghost and similar. The constructor wires each leaf ToolStripMenuItem either to its own handler
 * or, for the gline and gzline branches, to two shared handlers that read the command and reason
 * from the item's Tag. Handlers ending in H act on every nick selected in em.NickListView, while
 * those ending in O ask for a hostmask or nick and send a single line. Reasons are fixed strings
 * held in fields, several filled from plugins\\network.ini. Times and free-text values come from
 * GetDialog prompts, and cancelling any prompt sends nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraBex.Shion.Extencibility;

namespace Shion.OperPlugin {
    /// <summary>
    /// Every handler reads em.NickListView, em.Clients and em.activeServer when it runs, not when
    /// the menu is built. The selection and the target server are therefore the ones current at the
    /// moment of the click.
    /// </summary>
    public class OperScript {
        /// <summary>
        /// Assigned once in the constructor and dereferenced by the handlers without a null check,
        /// so the manager passed in must not be null.
        /// </summary>
        private ExtencibilityManager em;
        /// <summary>
        /// Being static, this is initialized before any instance is created, so it is ready when
        /// the instance string fields below call IniReadValue on it. All instances share the one
        /// IniFile object.
        /// </summary>
        private static IniFile ini = new IniFile("plugins\\network.ini");
        string banmessage = string.Format("If you wish to appeal this ban, visit {0} )", ini.IniReadValue("Network", "banaddress"));
        /// <summary>
        /// The format string has no placeholder, so string.Format returns it unchanged and the
        /// extra "" argument is ignored. The same holds for the other fixed-text reasons below that
        /// pass "".
        /// </summary>
        string banflood = string.Format("Flooding is bad mmkay", "");
        /// <summary>
        /// {0} is filled with the Network/networkname value as the fields initialize, before the
        /// constructor body runs. The resulting text stays fixed for the life of this instance.
        /// </summary>
        string banspambot = string.Format("Spam/Trojan/DCC Bots are not permitted on {0}.", ini.IniReadValue("Network", "networkname"));
        string banattitude = string.Format("You have displayed conduct that is not suitable for the {0} environment.", ini.IniReadValue("Network", "networkname"));
        string banevasion = string.Format("Attempting to evade a ban is a serious infraction and only results in a longer ban!", "");
        string banspeech = string.Format("Hate speech is NOT tolerated on {0}.", ini.IniReadValue("Network", "networkname"));
        string banpmflood = string.Format("Don't PM/Query/DCC/CTCP or /invite anyone without first asking their permission in the channel.", "");
        string banporn = string.Format("Inappropriate or pornographic links displayed in public channels are not tolerated here.", "");
        string banproxy = string.Format("The use of an open proxy to connect to the network is not allowed.", "");
        string killamsg = string.Format("AMSGs considered to be spam are not allowed.", "");
        string dontban = string.Format("{0} staff may not be banned from any channel on this network!", ini.IniReadValue("Network", "networkname"));
        string nodesync = string.Format("Bots should not kick or ban for Abusing desync on {0}.", ini.IniReadValue("Network", "networkname"));
        /// <summary>
        /// Argument order differs from the order in the text: {0} is networkname, {1} is banaddress
        /// and {2} is helpchannel. The help channel therefore appears before the ban address in the
        /// formatted string.
        /// </summary>
        string nodesyncwallchop = string.Format("Bots should not kick or ban for Abusing desync on {0}. Please change your eggdrop settings to: \"chanset  -nodesynch\" and then join {2} or post to {1} to have the shun on your bot removed.", ini.IniReadValue("Network", "networkname"), ini.IniReadValue("Network", "banaddress"), ini.IniReadValue("Network", "helpchannel"));
        string dontkick = string.Format("{0} staff may not be kicked from any channel on this network!", ini.IniReadValue("Network", "networkname"));

        /// <summary>
        /// Builds the whole menu tree in memory and attaches it to e.NickMenu only as the final
        /// step. Each Click subscription names an instance method, so the handler runs on this
        /// object and uses its em and reason fields.
        /// </summary>
        public OperScript(ExtencibilityManager e) {
            em = e;

            // Root of the tree.
            ToolStripMenuItem opermenu = new ToolStripMenuItem("Oper Menu");

            // Groups the identity-change commands. Each of its five leaves opens one prompt and
            // sends the typed text after a fixed command word.
            ToolStripMenuItem modesandchanges = new ToolStripMenuItem("Modes and Changes");

            ToolStripMenuItem sethost = new ToolStripMenuItem("SetHost");
            sethost.Click += new EventHandler(SetHost_Click);
            ToolStripMenuItem setident = new ToolStripMenuItem("SetIdent");
            setident.Click += new EventHandler(SetIdent_Click);
            ToolStripMenuItem chghost = new ToolStripMenuItem("CHGhost");
            chghost.Click += new EventHandler(CHGhost_Click);
            ToolStripMenuItem chgname = new ToolStripMenuItem("chgname");
            chgname.Click += new EventHandler(chgname_Click);
            ToolStripMenuItem chgident = new ToolStripMenuItem("chgIdent");
            chgident.Click += new EventHandler(chgIdent_Click);

            // DropDownItems keeps insertion order, so the leaves appear in the order added here,
            // with SetHost first.
            modesandchanges.DropDownItems.Add(sethost);
            modesandchanges.DropDownItems.Add(setident);
            modesandchanges.DropDownItems.Add(chghost);
            modesandchanges.DropDownItems.Add(chgname);
            modesandchanges.DropDownItems.Add(chgident);

            opermenu.DropDownItems.Add(modesandchanges);


            // UserKills holds the Shun, Kill, Gline and GZline branches. Each branch is split into
            // a Hostmask sub-branch, which uses the nick-list selection, and an Other hostmask
            // sub-branch, which asks for a mask.
            ToolStripMenuItem userkills = new ToolStripMenuItem("UserKills");

            ToolStripMenuItem shun = new ToolStripMenuItem("Shun");

            ToolStripMenuItem hostmask = new ToolStripMenuItem("Hostmask");

            // The shun leaves have no Tag. Each gets its own handler, and the handler hard-codes
            // both the "shun" command and the reason field.
            ToolStripMenuItem flood = new ToolStripMenuItem("Flood");
            flood.Click += new EventHandler(FloodH_Click);
            ToolStripMenuItem spam = new ToolStripMenuItem("Spam/Bots/Trojans");
            spam.Click += new EventHandler(SpamBotsTrojansH_Click);
            ToolStripMenuItem attitude = new ToolStripMenuItem("Attitude");
            attitude.Click += new EventHandler(AttitudeH_Click);
            ToolStripMenuItem evasion = new ToolStripMenuItem("Ban Evasion");
            evasion.Click += new EventHandler(BanEvasionH_Click);
            ToolStripMenuItem speech = new ToolStripMenuItem("Hate speech");
            speech.Click += new EventHandler(HateSpeechH_Click);
            ToolStripMenuItem pm = new ToolStripMenuItem("PM Spam");
            pm.Click += new EventHandler(PMSpamH_Click);
            ToolStripMenuItem otherreason = new ToolStripMenuItem("Other reason");
            otherreason.Click += new EventHandler(OtherReasonH_Click);


            // Seven shun reasons appear here, in this order. Porn links is missing from shun but
            // present under Gline and GZline.
            hostmask.DropDownItems.Add(flood);
            hostmask.DropDownItems.Add(spam);
            hostmask.DropDownItems.Add(attitude);
            hostmask.DropDownItems.Add(evasion);
            hostmask.DropDownItems.Add(speech);
            hostmask.DropDownItems.Add(pm);
            hostmask.DropDownItems.Add(otherreason);

            // The selection-based sub-branch is added before the typed-mask one, so it is listed
            // first under Shun.
            shun.DropDownItems.Add(hostmask);

            ToolStripMenuItem otherhostmask = new ToolStripMenuItem("Other hostmask");

            // These carry the same reasons as the Hostmask sub-branch, but are wired to the O
            // handlers, which prompt for a mask instead of reading the selection.
            ToolStripMenuItem otherflood = new ToolStripMenuItem("Flood");
            otherflood.Click += new EventHandler(FloodO_Click);
            ToolStripMenuItem otherspam = new ToolStripMenuItem("Spam/Bots/Trojans");
            otherspam.Click += new EventHandler(SpamBotsTrojansO_Click);
            ToolStripMenuItem otherattitude = new ToolStripMenuItem("Attitude");
            otherattitude.Click += new EventHandler(AttitudeO_Click);
            ToolStripMenuItem otherevasion = new ToolStripMenuItem("Ban Evasion");
            otherevasion.Click += new EventHandler(BanEvasionO_Click);
            ToolStripMenuItem otherspeech = new ToolStripMenuItem("Hate speech");
            otherspeech.Click += new EventHandler(HateSpeechO_Click);
            ToolStripMenuItem otherpm = new ToolStripMenuItem("PM Spam");
            otherpm.Click += new EventHandler(PMSpamO_Click);
            ToolStripMenuItem otherotherreason = new ToolStripMenuItem("Other reason");
            otherotherreason.Click += new EventHandler(OtherReasonO_Click);


            otherhostmask.DropDownItems.Add(otherflood);
            otherhostmask.DropDownItems.Add(otherspam);
            otherhostmask.DropDownItems.Add(otherattitude);
            otherhostmask.DropDownItems.Add(otherevasion);
            otherhostmask.DropDownItems.Add(otherspeech);
            otherhostmask.DropDownItems.Add(otherpm);
            otherhostmask.DropDownItems.Add(otherotherreason);

            shun.DropDownItems.Add(otherhostmask);



            userkills.DropDownItems.Add(shun);

            // The Kill branch adds Amsg and Proxies leaves. Its selection handlers send at once
            // with no prompt, except Other reason, which asks for the reason.
            ToolStripMenuItem kill = new ToolStripMenuItem("Kill");

            ToolStripMenuItem killhostmask = new ToolStripMenuItem("Hostmask");

            ToolStripMenuItem killflood = new ToolStripMenuItem("Flood");
            killflood.Click += new EventHandler(KillFloodH_Click);

            ToolStripMenuItem killspam = new ToolStripMenuItem("Spam/Bots/Trojans");
            killspam.Click += new EventHandler(KillSpamBotsTrojansH_Click);
            ToolStripMenuItem killattitude = new ToolStripMenuItem("Attitude");
            killattitude.Click += new EventHandler(KillAttitudeH_Click);
            ToolStripMenuItem killevasion = new ToolStripMenuItem("Ban Evasion");
            killevasion.Click += new EventHandler(KillBanEvasionH_Click);
            ToolStripMenuItem killspeech = new ToolStripMenuItem("Hate speech");
            killspeech.Click += new EventHandler(KillHatespeechH_Click);
            ToolStripMenuItem killpm = new ToolStripMenuItem("PM Spam");
            killpm.Click += new EventHandler(KillPMSpamH_Click);
            // killamsg is referenced only by the two Amsg kill leaves' handlers, KillAmsgH_Click
            // and KillAmsgO_Click.
            ToolStripMenuItem amsgkill = new ToolStripMenuItem("Amsg");
            amsgkill.Click += new EventHandler(KillAmsgH_Click);
            ToolStripMenuItem proxies = new ToolStripMenuItem("Proxies");
            proxies.Click += new EventHandler(KillProxiesH_Click);
            ToolStripMenuItem killotherreason = new ToolStripMenuItem("Other reason");
            killotherreason.Click += new EventHandler(KillOtherReasonH_Click);


            // Nine kill leaves: the seven shun reasons minus nothing, plus Amsg and Proxies before
            // Other reason.
            killhostmask.DropDownItems.Add(killflood);
            killhostmask.DropDownItems.Add(killspam);
            killhostmask.DropDownItems.Add(killattitude);
            killhostmask.DropDownItems.Add(killevasion);
            killhostmask.DropDownItems.Add(killspeech);
            killhostmask.DropDownItems.Add(killpm);
            killhostmask.DropDownItems.Add(amsgkill);
            killhostmask.DropDownItems.Add(proxies);
            killhostmask.DropDownItems.Add(killotherreason);

            kill.DropDownItems.Add(killhostmask);

            ToolStripMenuItem killotherhostmask = new ToolStripMenuItem("Other Hostmask");

            // These are wired to the KillXxxO handlers, which prompt "Nick/Hostmask:" and send one
            // kill line for whatever is typed.
            ToolStripMenuItem killotherflood = new ToolStripMenuItem("Flood");
            killotherflood.Click += new EventHandler(KillFloodO_Click);
            ToolStripMenuItem killotherspam = new ToolStripMenuItem("Spam/Bots/Trojans");
            killotherspam.Click += new EventHandler(KillSpamBotsTrojansO_Click);
            ToolStripMenuItem killotherattitude = new ToolStripMenuItem("Attitude");
            killotherattitude.Click += new EventHandler(KillAttitudeO_Click);
            ToolStripMenuItem killotherevasion = new ToolStripMenuItem("Ban Evasion");
            killotherevasion.Click += new EventHandler(KillBanEvasionO_Click);
            ToolStripMenuItem killotherspeech = new ToolStripMenuItem("Hate speech");
            killotherspeech.Click += new EventHandler(KillHatespeechO_Click);
            ToolStripMenuItem killotherpm = new ToolStripMenuItem("PM Spam");
            killotherpm.Click += new EventHandler(KillPMSpamO_Click);
            ToolStripMenuItem otheramsgkill = new ToolStripMenuItem("Amsg");
            otheramsgkill.Click += new EventHandler(KillAmsgO_Click);
            ToolStripMenuItem otherproxies = new ToolStripMenuItem("Proxies");
            otherproxies.Click += new EventHandler(KillProxiesO_Click);
            ToolStripMenuItem killotherotherreason = new ToolStripMenuItem("Other reason");
            killotherotherreason.Click += new EventHandler(KillOtherReasonO_Click);

            killotherhostmask.DropDownItems.Add(killotherflood);
            killotherhostmask.DropDownItems.Add(killotherspam);
            killotherhostmask.DropDownItems.Add(killotherattitude);
            killotherhostmask.DropDownItems.Add(killotherevasion);
            killotherhostmask.DropDownItems.Add(killotherspeech);
            killotherhostmask.DropDownItems.Add(killotherpm);
            killotherhostmask.DropDownItems.Add(otheramsgkill);
            killotherhostmask.DropDownItems.Add(otherproxies);
            killotherhostmask.DropDownItems.Add(killotherotherreason);

            // As with Shun, the selection sub-branch is added first and the typed sub-branch
            // second.
            kill.DropDownItems.Add(killotherhostmask);

            userkills.DropDownItems.Add(kill);

            // Gline and GZline leaves all share BanLineH_Click or BanLineO_Click. Their Tag array
            // supplies the command word as element 0 and the reason as element 1, so adding a
            // reason needs only a new item with a Tag, not a new method.
            ToolStripMenuItem gline = new ToolStripMenuItem("Gline");

            ToolStripMenuItem glinehostmask = new ToolStripMenuItem("Hostmask");

            ToolStripMenuItem glineflood = new ToolStripMenuItem("Flood");
            // With nick Bob selected and a time of 3d, clicking this leaf sends "gline Bob 3d
            // Flooding is bad mmkay".
            glineflood.Tag = new string[] { "gline", banflood };
            glineflood.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glinespam = new ToolStripMenuItem("Spam/Bots/Trojans");
            glinespam.Tag = new string[] { "gline", banspambot };
            glinespam.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glineattitude = new ToolStripMenuItem("Attitude");
            glineattitude.Tag = new string[] { "gline", banattitude };
            glineattitude.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glineevasion = new ToolStripMenuItem("Ban Evasion");
            glineevasion.Tag = new string[] { "gline", banevasion };
            glineevasion.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glinespeech = new ToolStripMenuItem("Hate speech");
            glinespeech.Tag = new string[] { "gline", banspeech };
            glinespeech.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glinepm = new ToolStripMenuItem("PM Spam");
            glinepm.Tag = new string[] { "gline", banpmflood };
            glinepm.Click += new EventHandler(BanLineH_Click);
            // banporn is referenced only through Tags in the Gline and GZline branches; no shun or
            // kill handler uses it.
            ToolStripMenuItem glineporn = new ToolStripMenuItem("Porn links");
            glineporn.Tag = new string[] { "gline", banporn };
            glineporn.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem glineproxy = new ToolStripMenuItem("Proxies");
            glineproxy.Tag = new string[] { "gline", banproxy };
            glineproxy.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gline_OtherReason = new ToolStripMenuItem("Other reason");
            // A null reason makes BanLineReason open a "Reason:" prompt. Cancelling that prompt
            // stops the click before the time prompt is shown.
            gline_OtherReason.Tag = new string[] { "gline", null };
            gline_OtherReason.Click += new EventHandler(BanLineH_Click);

            glinehostmask.DropDownItems.Add(glineflood);
            glinehostmask.DropDownItems.Add(glinespam);
            glinehostmask.DropDownItems.Add(glineattitude);
            glinehostmask.DropDownItems.Add(glineevasion);
            glinehostmask.DropDownItems.Add(glinespeech);
            glinehostmask.DropDownItems.Add(glinepm);
            glinehostmask.DropDownItems.Add(glineporn);
            glinehostmask.DropDownItems.Add(glineproxy);
            glinehostmask.DropDownItems.Add(gline_OtherReason);

            gline.DropDownItems.Add(glinehostmask);

            ToolStripMenuItem glineotherhostmask = new ToolStripMenuItem("Other hostmask");

            ToolStripMenuItem glineotherflood = new ToolStripMenuItem("Flood");
            // The Tag values match the Hostmask sub-branch exactly; only the Click handler
            // differs, so the mask is typed rather than taken from the selection.
            glineotherflood.Tag = new string[] { "gline", banflood };
            glineotherflood.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherspam = new ToolStripMenuItem("Spam/Bots/Trojans");
            glineotherspam.Tag = new string[] { "gline", banspambot };
            glineotherspam.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherattitude = new ToolStripMenuItem("Attitude");
            glineotherattitude.Tag = new string[] { "gline", banattitude };
            glineotherattitude.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherevasion = new ToolStripMenuItem("Ban Evasion");
            glineotherevasion.Tag = new string[] { "gline", banevasion };
            glineotherevasion.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherspeech = new ToolStripMenuItem("Hate speech");
            glineotherspeech.Tag = new string[] { "gline", banspeech };
            glineotherspeech.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherpm = new ToolStripMenuItem("PM Spam");
            glineotherpm.Tag = new string[] { "gline", banpmflood };
            glineotherpm.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherporn = new ToolStripMenuItem("Porn links");
            glineotherporn.Tag = new string[] { "gline", banporn };
            glineotherporn.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineotherproxy = new ToolStripMenuItem("Proxies");
            glineotherproxy.Tag = new string[] { "gline", banproxy };
            glineotherproxy.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem glineother_OtherReason = new ToolStripMenuItem("Other reason");
            // This is the typed-mask counterpart of the null-reason entry. BanLineO_Click asks for
            // the reason first, then the hostmask, then the time.
            glineother_OtherReason.Tag = new string[] { "gline", null };
            glineother_OtherReason.Click += new EventHandler(BanLineO_Click);

            glineotherhostmask.DropDownItems.Add(glineotherflood);
            glineotherhostmask.DropDownItems.Add(glineotherspam);
            glineotherhostmask.DropDownItems.Add(glineotherattitude);
            glineotherhostmask.DropDownItems.Add(glineotherevasion);
            glineotherhostmask.DropDownItems.Add(glineotherspeech);
            glineotherhostmask.DropDownItems.Add(glineotherpm);
            glineotherhostmask.DropDownItems.Add(glineotherporn);
            glineotherhostmask.DropDownItems.Add(glineotherproxy);
            glineotherhostmask.DropDownItems.Add(glineother_OtherReason);

            gline.DropDownItems.Add(glineotherhostmask);
            userkills.DropDownItems.Add(gline);

            // Mirrors the Gline branch item for item. Only Tag element 0 changes to "gzline",
            // which is both the command word sent and the prefix of the time prompt's title.
            ToolStripMenuItem gzline = new ToolStripMenuItem("GZline");

            ToolStripMenuItem gzlinehostmask = new ToolStripMenuItem("Hostmask");

            ToolStripMenuItem gzlineflood = new ToolStripMenuItem("Flood");
            // Tag element 0 becomes the first word of the line BanLineH_Click writes, for example
            // "gzline Bob 3d Flooding is bad mmkay".
            gzlineflood.Tag = new string[] { "gzline", banflood };
            gzlineflood.Click += new EventHandler(BanLineH_Click);
    
            ToolStripMenuItem gzlinespam = new ToolStripMenuItem("Spam/Bots/Trojans");
            gzlinespam.Tag = new string[] { "gzline", banspambot };
            gzlinespam.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlineattitude = new ToolStripMenuItem("Attitude");
            gzlineattitude.Tag = new string[] { "gzline", banattitude };
            gzlineattitude.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlineevasion = new ToolStripMenuItem("Ban Evasion");
            gzlineevasion.Tag = new string[] { "gzline", banevasion };
            gzlineevasion.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlinespeech = new ToolStripMenuItem("Hate speech");
            gzlinespeech.Tag = new string[] { "gzline", banspeech };
            gzlinespeech.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlinepm = new ToolStripMenuItem("PM Spam");
            gzlinepm.Tag = new string[] { "gzline", banpmflood };
            gzlinepm.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlineporn = new ToolStripMenuItem("Porn links");
            gzlineporn.Tag = new string[] { "gzline", banporn };
            gzlineporn.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzlineproxy = new ToolStripMenuItem("Proxies");
            gzlineproxy.Tag = new string[] { "gzline", banproxy };
            gzlineproxy.Click += new EventHandler(BanLineH_Click);
            ToolStripMenuItem gzline_OtherReason = new ToolStripMenuItem("Other reason");
            // The null reason triggers the reason prompt in BanLineReason, the same as for the
            // Gline "Other reason" entry.
            gzline_OtherReason.Tag = new string[] { "gzline", null };
            gzline_OtherReason.Click += new EventHandler(BanLineH_Click);

            gzlinehostmask.DropDownItems.Add(gzlineflood);
            gzlinehostmask.DropDownItems.Add(gzlinespam);
            gzlinehostmask.DropDownItems.Add(gzlineattitude);
            gzlinehostmask.DropDownItems.Add(gzlineevasion);
            gzlinehostmask.DropDownItems.Add(gzlinespeech);
            gzlinehostmask.DropDownItems.Add(gzlinepm);
            gzlinehostmask.DropDownItems.Add(gzlineporn);
            gzlinehostmask.DropDownItems.Add(gzlineproxy);
            gzlinehostmask.DropDownItems.Add(gzline_OtherReason);

            gzline.DropDownItems.Add(gzlinehostmask);

            ToolStripMenuItem gzlineotherhostmask = new ToolStripMenuItem("Other hostmask");

            // These are wired to BanLineO_Click, so they send one gzline line for a typed hostmask
            // instead of one line per selected nick.
            ToolStripMenuItem gzlineotherflood = new ToolStripMenuItem("Flood");
            gzlineotherflood.Tag = new string[] { "gzline", banflood };
            gzlineotherflood.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherspam = new ToolStripMenuItem("Spam/Bots/Trojans");
            gzlineotherspam.Tag = new string[] { "gzline", banspambot };
            gzlineotherspam.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherattitude = new ToolStripMenuItem("Attitude");
            gzlineotherattitude.Tag = new string[] { "gzline", banattitude };
            gzlineotherattitude.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherevasion = new ToolStripMenuItem("Ban Evasion");
            gzlineotherevasion.Tag = new string[] { "gzline", banevasion };
            gzlineotherevasion.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherspeech = new ToolStripMenuItem("Hate speech");
            gzlineotherspeech.Tag = new string[] { "gzline", banspeech };
            gzlineotherspeech.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherpm = new ToolStripMenuItem("PM Spam");
            gzlineotherpm.Tag = new string[] { "gzline", banpmflood };
            gzlineotherpm.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherporn = new ToolStripMenuItem("Porn links");
            gzlineotherporn.Tag = new string[] { "gzline", banporn };
            gzlineotherporn.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineotherproxy = new ToolStripMenuItem("Proxies");
            gzlineotherproxy.Tag = new string[] { "gzline", banproxy };
            gzlineotherproxy.Click += new EventHandler(BanLineO_Click);
            ToolStripMenuItem gzlineother_OtherReason = new ToolStripMenuItem("Other reason");
            gzlineother_OtherReason.Tag = new string[] { "gzline", null };
            gzlineother_OtherReason.Click += new EventHandler(BanLineO_Click);

            gzlineotherhostmask.DropDownItems.Add(gzlineotherflood);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherspam);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherattitude);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherevasion);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherspeech);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherpm);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherporn);
            gzlineotherhostmask.DropDownItems.Add(gzlineotherproxy);
            gzlineotherhostmask.DropDownItems.Add(gzlineother_OtherReason);

            gzline.DropDownItems.Add(gzlineotherhostmask);
            // GZline is the fourth and last branch under UserKills, after Shun, Kill and Gline.
            userkills.DropDownItems.Add(gzline);

            // UserKills is added after Modes and Changes, so it is the second entry in the Oper
            // Menu, and Stats follows it.
            opermenu.DropDownItems.Add(userkills);

            // Stats is a leaf with its own handler that opens a modal dialog instead of sending a
            // command.
            ToolStripMenuItem stats = new ToolStripMenuItem("Stats");
            stats.Click += new EventHandler(stats_Click);
            opermenu.DropDownItems.Add(stats);

            // Created with opermenu as its container. The wrappers below hang off this
            // item and not off the ToolStripMenuItem directly.
            ShionMenuItem serverperfandinfo = new ShionMenuItem("Server Performance and Info", opermenu);

            // These items receive e rather than em; both refer to the same manager, since em was
            // assigned from e at the top of the constructor.
            ShionMenuItem trace = new ShionMenuItem(e, "Trace", "/trace $$?=(Server Name)", serverperfandinfo);
            ShionMenuItem lag = new ShionMenuItem(e, "Lag", "/lag $$?=(Server Name:)", serverperfandinfo);
            ShionMenuItem links = new ShionMenuItem(e, "Links", "/links", serverperfandinfo);
            ShionMenuItem version = new ShionMenuItem(e, "Version", "/version", serverperfandinfo);
            ShionMenuItem map = new ShionMenuItem(e, "Map", "/map", serverperfandinfo);
            ShionMenuItem rules = new ShionMenuItem(e, "Rules", "/rules", serverperfandinfo);

            ShionMenuItem adminlist = new ShionMenuItem(e, "AdminList", "/admin $$?=(Server Name)", serverperfandinfo);

            // Also created on opermenu, so it sits beside the UserKills and Stats entries
            // in the same menu.
            ShionMenuItem usermode = new ShionMenuItem("UserMode", opermenu);
            // Both entries are created with the UserMode wrapper as their parent, so they nest one
            // level below it.
            ShionMenuItem usermodes = new ShionMenuItem(e, "UserMode", "/helpop ?umodes", usermode);
            ShionMenuItem chanmodes = new ShionMenuItem(e, "ChannelMode", "/helpop ?chmodes", usermode);


            // This is the third wrapper created on opermenu. The News and SuperAdmin wrappers
            // below are created on it, nesting one level deeper.
            ShionMenuItem operserv = new ShionMenuItem("OperServ", opermenu);


            ShionMenuItem nsglobal = new ShionMenuItem(e, "GlobalMessage", "/msg operserv global $$?=(Message for all channels:)", operserv);
            ShionMenuItem stats1 = new ShionMenuItem(e, "Stats", "/msg operserv stats", operserv);
            ShionMenuItem oplist = new ShionMenuItem(e, "Op List", "/msg operserv oper list", operserv);
            ShionMenuItem adminlist2 = new ShionMenuItem(e, "Admin List", "/msg operserv admin list", operserv);

            ShionMenuItem staff1 = new ShionMenuItem(e, "Staff", "/msg operserv staff", operserv);

            // News is a wrapper without its own command. The three news entries that follow pass
            // it as their parent.
            ShionMenuItem news = new ShionMenuItem("News", operserv);
            ShionMenuItem logonnews = new ShionMenuItem(e, "Logon News", "/msg operserv logonnews add $$?=(Enter Logon Msg:  Only the most recent 3 items will be sent.)", news);
            ShionMenuItem randomnews = new ShionMenuItem(e, "Random News", "/msg operserv randomnews add $$?=(Enter Random Entry Msg:)", news);
            ShionMenuItem opernews = new ShionMenuItem(e, "Oper News", "/msg operserv opernews add $$?=(Enter Oper News:  Only the most recent 3 items will be sent.)", news);

            ShionMenuItem chankill = new ShionMenuItem(e, "Chankill (Akills all users on Chan)", "/msg operserv chankill $$?=(Enter Channel) $$?=(Enter Reason)", operserv);

            // SuperAdmin groups the On and Off entries, which differ only in the final word of the
            // command text.
            ShionMenuItem superadmin = new ShionMenuItem("SuperAdmin", operserv);

            ShionMenuItem suon = new ShionMenuItem(e, "On", "/msg operserv set superadmin on", superadmin);
            ShionMenuItem suoff = new ShionMenuItem(e, "Off", "/msg operserv set superadmin off", superadmin);
            ShionMenuItem killclones = new ShionMenuItem(e, "Kill Clones", "/msg operserv killclones $$?=(Enter Nick:)", operserv);

            ShionMenuItem se = new ShionMenuItem(e, "Session Exceptions", "/msg operserv exception add $$?=(Enter Host: Portion after @) $$?=(Enter # of Sessions:) $$?=(Enter Reason:)", operserv);

            // The finished menu is attached here, after all children exist. Each new OperScript
            // adds its own Oper Menu item, so constructing the class twice puts two such entries
            // in the nick menu.
            e.NickMenu.Items.Add(opermenu);
        }

        /// <summary>
        /// Passes the manager to the Stats dialog and blocks until the dialog closes. The using
        /// declaration disposes the dialog when the method returns.
        /// </summary>
        private void stats_Click(object sender, EventArgs e)
        {
            using Stats stats = new Stats(em);
            stats.ShowDialog();
        }

        /// <summary>
        /// The reason in a gline/gzline entry's Tag { command, reason }; a null one ("Other
        /// reason") is asked for. Null when that prompt is cancelled.
        /// </summary>
        private string BanLineReason(string[] tag)
        {
            // A preset reason is returned without opening any dialog, so preset entries go
            // straight to the time prompt in the callers.
            if (tag[1] != null)
                return tag[1];
            using GetDialog reason = new GetDialog("Reason:");
            // Any result other than OK, such as Cancel or closing the window, yields null. Both
            // callers treat null as "send nothing".
            return reason.ShowDialog() == DialogResult.OK ? reason.Answer : null;
        }

        /// <summary>
        /// Gline/gzline twin of the nick-list shun handlers: one time prompt, then "&lt;command&gt;
        /// &lt;nick&gt; &lt;time&gt; &lt;reason&gt;" per selected nick.
        /// </summary>
        private void BanLineH_Click(object sender, EventArgs e)
        {
            // The sender must be a ToolStripItem whose Tag is a string array of length at least
            // two. Only the gline and gzline leaves built in the constructor meet this, and only
            // they are wired to this handler.
            string[] tag = (string[])((ToolStripItem)sender).Tag;
            // The reason is settled first, so for "Other reason" the reason prompt appears before
            // the time prompt.
            string reason = BanLineReason(tag);
            using GetDialog time = new GetDialog(tag[0] + " Time (2w,3d,60m,30s):");
            // && short-circuits, so the time dialog is shown only when a reason exists, and
            // nothing is sent if either step is cancelled.
            if (reason != null && time.ShowDialog() == DialogResult.OK)
            {
                // With no nicks selected, the loop sends nothing even after both prompts were
                // answered. Each selected nick gets one line with the same time and reason.
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    // With Tag {"gzline", null}, a typed reason "spam", a time of 60m and nick
                    // Bob, this writes "gzline Bob 60m spam".
                    em.Clients[em.activeServer].WriteLine(tag[0] + " " + item.Text + " " + time.Answer + " " + reason);
                }
            }
        }

        /// <summary>
        /// Gline/gzline twin of the typed-hostmask shun handlers: one line for the hostmask typed.
        /// </summary>
        private void BanLineO_Click(object sender, EventArgs e)
        {
            // Uses the same Tag contract as BanLineH_Click: element 0 is the command word and
            // element 1 is the reason or null.
            string[] tag = (string[])((ToolStripItem)sender).Tag;
            string reason = BanLineReason(tag);
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog(tag[0] + " Time (2w,3d,60m,30s):");
            // The prompts run in the order reason (only if Tag[1] is null), hostmask, then time.
            // The first cancel stops the chain, and later dialogs are never shown.
            if (reason != null && hm.ShowDialog() == DialogResult.OK && time.ShowDialog() == DialogResult.OK)
            {
                // Exactly one line is sent, whatever is selected. With Tag {"gline", banproxy},
                // hostmask M and time 2w it writes "gline M 2w " followed by the proxy text.
                em.Clients[em.activeServer].WriteLine(tag[0] + " " + hm.Answer + " " + time.Answer + " " + reason);
            }
        }

        /// <summary>
        /// The free-text reason is asked first and the time second. Both dialogs are created up
        /// front, but the time dialog is shown only after the reason is accepted.
        /// </summary>
        private void OtherReasonH_Click(object sender, EventArgs e)
        {
            using GetDialog shun = new GetDialog("Reason:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (shun.ShowDialog() == DialogResult.OK)
            {
                if (time.ShowDialog() == DialogResult.OK)
                {
                    foreach (ListViewItem item in em.NickListView.SelectedItems)
                    {
                        // The typed reason is appended last and unchanged, so it may contain
                        // spaces. An example line is "shun Bob 2w typed reason".
                        em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + shun.Answer);
                    }
                }
            }
        }

        /// <summary>
        /// Only the shun time is asked; the reason is the fixed banpmflood text.
        /// </summary>
        private void PMSpamH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    // For nick Bob and time 2w this writes "shun Bob 2w " followed by the PM
                    // notice text, once per selected nick.
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banpmflood);
                }
            }
        }

        /// <summary>
        /// Asks only for the time and shuns every selected nick with the hate-speech text built
        /// from the network name.
        /// </summary>
        private void HateSpeechH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    // One line per selected nick, all sharing the single time answered above.
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banspeech);
                }
            }
        }

        /// <summary>
        /// Asks only for the time; the reason is the fixed ban-evasion text.
        /// </summary>
        private void BanEvasionH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banevasion);
                }
            }
        }

        /// <summary>
        /// Asks only for the time; the reason is the conduct text, which includes the network name
        /// read from the ini file.
        /// </summary>
        private void AttitudeH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banattitude);
                }
            }
        }

        /// <summary>
        /// Asks only for the time and uses the spam/bot text, which includes the network name.
        /// </summary>
        private void SpamBotsTrojansH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banspambot);
                }
            }
        }

        /// <summary>
        /// Asks only for the time. For nick Bob and time 30s it sends "shun Bob 30s Flooding is bad
        /// mmkay".
        /// </summary>
        private void FloodH_Click(object sender, EventArgs e)
        {
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (time.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in em.NickListView.SelectedItems)
                {
                    em.Clients[em.activeServer].WriteLine("shun " + item.Text + " " + time.Answer + " " + banflood);
                }
            }

        }


        /// <summary>
        /// Prompts run reason, then time, then hostmask. This differs from the other typed-mask
        /// shun handlers, which ask for the hostmask first.
        /// </summary>
        private void OtherReasonO_Click(object sender, EventArgs e) {
            using GetDialog reason = new GetDialog("Reason:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            using GetDialog hm = new GetDialog("Hostmask:");
            if (reason.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    if (hm.ShowDialog() == DialogResult.OK) {
                        // The line is built from all three typed answers, in the order hostmask,
                        // time, reason, regardless of the order in which they were asked.
                        em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + reason.Answer);
                    }
                }
            }
        }

        /// <summary>
        /// Works on a typed hostmask instead of the selection and sends exactly one shun line.
        /// </summary>
        private void PMSpamO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            // The hostmask is asked before the time. If the hostmask prompt is cancelled, the time
            // prompt never appears.
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banpmflood);
                }
            }
        }

        /// <summary>
        /// Typed-mask shun with the hate-speech reason; the hostmask is asked first, then the time.
        /// </summary>
        private void HateSpeechO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banspeech);
                }
            }
        }

        /// <summary>
        /// Typed-mask shun with the ban-evasion reason. It follows the same hostmask-then-time
        /// order as the other O shun handlers.
        /// </summary>
        private void BanEvasionO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banevasion);
                }
            }
        }

        /// <summary>
        /// Typed-mask shun with the conduct reason; cancelling either prompt sends nothing.
        /// </summary>
        private void AttitudeO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banattitude);
                }
            }
        }

        /// <summary>
        /// Typed-mask shun with the spam/bot reason; the hostmask is asked first, then the time.
        /// </summary>
        private void SpamBotsTrojansO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banspambot);
                }
            }

        }

        /// <summary>
        /// Typed-mask shun with the flood reason. For mask M and time 60m it sends "shun M 60m
        /// Flooding is bad mmkay".
        /// </summary>
        private void FloodO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Hostmask:");
            using GetDialog time = new GetDialog("Shun Time (2w,3d,60m,30s):");
            if (hm.ShowDialog() == DialogResult.OK) {
                if (time.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("shun " + hm.Answer + " " + time.Answer + " " + banflood);
                }
            }

        }

        /// <summary>
        /// Asks for one reason and kills every selected nick with it. No time is asked, since the
        /// kill line has no duration field.
        /// </summary>
        private void KillOtherReasonH_Click(object sender, EventArgs e) {
            using GetDialog reason = new GetDialog("Reason:");
            if (reason.ShowDialog() == DialogResult.OK) {
                foreach (ListViewItem item in em.NickListView.SelectedItems) {
                    // For nick Bob and reason "spam" this writes "kill Bob spam".
                    em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + reason.Answer);
                }
            }
        }

        /// <summary>
        /// Runs with no dialog, so a click immediately kills every selected nick with the proxy
        /// text. An empty selection sends nothing.
        /// </summary>
        private void KillProxiesH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banproxy);
            }
        }

        /// <summary>
        /// Also runs without a prompt; each selected nick is killed with the AMSG text.
        /// </summary>
        private void KillAmsgH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + killamsg);
            }
        }

        /// <summary>
        /// Runs without a prompt and reuses the PM notice text as the kill reason.
        /// </summary>
        private void KillPMSpamH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banpmflood);
            }
        }

        /// <summary>
        /// Runs without a prompt and uses the hate-speech text, including the network name.
        /// </summary>
        private void KillHatespeechH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banspeech);
            }
        }


        /// <summary>
        /// Runs without a prompt and uses the ban-evasion text.
        /// </summary>
        private void KillBanEvasionH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banevasion);
            }
        }

        /// <summary>
        /// Runs without a prompt and uses the conduct text.
        /// </summary>
        private void KillAttitudeH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banattitude);
            }
        }

        /// <summary>
        /// Runs without a prompt and uses the spam/bot text.
        /// </summary>
        private void KillSpamBotsTrojansH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banspambot);
            }
        }

        /// <summary>
        /// Runs without a prompt. For nick Bob it sends "kill Bob Flooding is bad mmkay".
        /// </summary>
        private void KillFloodH_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in em.NickListView.SelectedItems) {
                em.Clients[em.activeServer].WriteLine("kill " + item.Text + " " + banflood);
            }
        }

        /// <summary>
        /// The nick or mask dialog is created only inside the accepted-reason branch, so a
        /// cancelled reason never builds it. Its using declaration disposes it at the end of that
        /// block.
        /// </summary>
        private void KillOtherReasonO_Click(object sender, EventArgs e) {
            using GetDialog reason = new GetDialog("Reason:");
            if (reason.ShowDialog() == DialogResult.OK) {

                using GetDialog hm = new GetDialog("Nick/Hostmask:");
                if (hm.ShowDialog() == DialogResult.OK) {
                    // The typed target and the reason go out unchanged, for example "kill Bob
                    // spam".
                    em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + reason.Answer);
                }
            }
            
        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the proxy text.
        /// </summary>
        private void KillProxiesO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banproxy);
            }

        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the AMSG text.
        /// </summary>
        private void KillAmsgO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                   em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + killamsg);
            }

        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the PM notice text.
        /// </summary>
        private void KillPMSpamO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banpmflood);
            }
        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the hate-speech text.
        /// </summary>
        private void KillHatespeechO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                   em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banspeech);
            }
        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the ban-evasion text.
        /// </summary>
        private void KillBanEvasionO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                   em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banevasion);
            }
        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the conduct text.
        /// </summary>
        private void KillAttitudeO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                  em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banattitude);
            }

        }

        /// <summary>
        /// Asks for a nick or mask and sends one kill line with the spam/bot text.
        /// </summary>
        private void KillSpamBotsTrojansO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banspambot);
            }

        }

        /// <summary>
        /// Asks for a nick or mask. For input M it sends "kill M Flooding is bad mmkay".
        /// </summary>
        private void KillFloodO_Click(object sender, EventArgs e) {
            using GetDialog hm = new GetDialog("Nick/Hostmask:");
            if (hm.ShowDialog() == DialogResult.OK) {
                    em.Clients[em.activeServer].WriteLine("kill " + hm.Answer + " " + banflood);
            }

        }

        /// <summary>
        /// The answer is appended unchanged and unchecked. Typing "Bubba NotBubba", as the prompt
        /// suggests, writes "chgident Bubba NotBubba", so the nick and the new ident must be
        /// separated by a space.
        /// </summary>
        private void chgIdent_Click(object sender, EventArgs e)
        {
            using GetDialog chgid = new GetDialog("nick and ident <Example:Bubba NotBubba>");
            if (chgid.ShowDialog() == DialogResult.OK)
            {
                em.Clients[em.activeServer].WriteLine("chgident " + chgid.Answer);
            }
        }

        /// <summary>
        /// Everything after the nick is sent as typed. The prompt's example yields "chgname Bubba
        /// TechAdmin on SomeNet".
        /// </summary>
        private void chgname_Click(object sender, EventArgs e)
        {
            using GetDialog chgn = new GetDialog("nick and name <Example:Bubba TechAdmin on SomeNet>");
            if (chgn.ShowDialog() == DialogResult.OK)
            {
                em.Clients[em.activeServer].WriteLine("chgname " + chgn.Answer);
            }

        }

        /// <summary>
        /// Sends the nick and the new host exactly as typed. With the prompt's example the line is
        /// "chghost Bubba code.slashdot.org".
        /// </summary>
        private void CHGhost_Click(object sender, EventArgs e)
        {
            using GetDialog chgh = new GetDialog("nick and newhost <Example:Bubba code.slashdot.org>");
            if (chgh.ShowDialog() == DialogResult.OK)
            {
                em.Clients[em.activeServer].WriteLine("chghost " + chgh.Answer);
            }
        }

        /// <summary>
        /// Unlike chgident, the prompt example shows no nick, only the new ident, which is sent
        /// after "setident ".
        /// </summary>
        private void SetIdent_Click(object sender, EventArgs e)
        {
            using GetDialog seti = new GetDialog("new ident <Example:Bubba>");
            if (seti.ShowDialog() == DialogResult.OK)
            {
                em.Clients[em.activeServer].WriteLine("setident " + seti.Answer);
            }
        }

        /// <summary>
        /// Sends "sethost " followed by the typed text. The prompt gives no example, and the text
        /// is not checked before sending.
        /// </summary>
        private void SetHost_Click(object sender, EventArgs e)
        {
            using GetDialog seth = new GetDialog("Set Host");
            if (seth.ShowDialog() == DialogResult.OK)
            {
                em.Clients[em.activeServer].WriteLine("sethost " + seth.Answer);
            }
        }
    }
}
