/*
 * Adds a menu entry to a parent menu's drop-down as soon as it is constructed. When clicked, it
 * prompts the user for each named placeholder in its stored command, substitutes the answers and
 * runs the result on the manager's active server.
 */
using System;
using System.Windows.Forms;
using SelraBex.Shion.Agent;
using System.Text.RegularExpressions;

namespace SelraBex.Shion.Extencibility
{
    public class ShionMenuItem : ToolStripMenuItem
    {
        string _Command;
        ExtencibilityManager em;
        /// <summary>
        /// Builds an entry with no command and no click handler, so it only places text in the
        /// menu.
        /// </summary>
        public ShionMenuItem(string MenuEntry, ToolStripMenuItem whereToAdd) {
            base.Text = MenuEntry;
            whereToAdd.DropDownItems.Add(this);
        }
        public ShionMenuItem(ExtencibilityManager e, string MenuEntry, string command, ToolStripMenuItem whereToAdd)
        {
            em = e;
            this._Command = command;
            base.Text = MenuEntry;
            this.Click += ShionMenuItem_Click;
            whereToAdd.DropDownItems.Add(this);
        }

        void ShionMenuItem_Click(object sender, EventArgs e)
        {
            string command = _Command;
            // Matches placeholders written as $$?=(name); the lazy group stops at the first
            // closing parenthesis, so "ping $$?=(host)" yields the name "host".
            Regex placeholder = new Regex(@"([\$]{2})\?\=\((?<name>.*?)\)");
            MatchCollection matches = placeholder.Matches(command);
            foreach (Match match in matches)
            {
                using GetDialog gd = new GetDialog(match.Groups["name"].ToString());
                if (gd.ShowDialog() == DialogResult.OK)
                {
                    command = command.Replace("$$?=(" + match.Groups["name"].ToString() + ")", gd.Answer);
                }
                else
                {
                    // Cancelling any prompt empties the command, and the check below treats that
                    // as an abort, so nothing runs.
                    command = "";
                    break;
                }
            }

            if (command != "")
            Executer.Execute(em, command, em.activeServer);
        }
    }
}
