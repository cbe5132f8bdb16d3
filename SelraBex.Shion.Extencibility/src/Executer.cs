/*
 * Dispatches a typed command by its first word to the client registered for the server name: chat,
 * joining or cycling channels, loading plugins, running aliases, or passing any other command on
 * as a raw line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraBex.Shion.Agent;

namespace SelraBex.Shion.Extencibility
{
    /// <summary>
    /// Turns one typed slash command into an action on the given server and the active channel.
    /// </summary>
    public class Executer
    {
        public static void Execute(ExtencibilityManager em, string command, string server)
        {
            string[] parse = command.Split(' ');
            // The name drops the leading character, so "/join #a" gives "join", while parse[0]
            // keeps it as "/join".
            string cmdName = command.Substring(1).Split(' ')[0];

            switch (cmdName)
            {
                case "me":
                    // Skips four characters (slash, name, space), so "/me waves" sends "waves" as
                    // an action to the active channel.
                    em.Clients[server].SendMessage(SendType.Action, em.activeChannel, command.Substring(4));
                    return;

                // The text is every word after the name and the target: "/msg bob hi there" gives
                // "hi there", and "/msg bob" an empty text.
                case "msg":
                    em.Clients[server].SendMessage(SendType.Message, parse[1],
                        string.Join(" ", parse, 2, parse.Length - 2));
                    return;

                case "join":
                    em.Clients[server].RfcJoin(parse[1]);
                    return;

                case "raw":
                    // Removes the first word and one space, so "/raw PING x" writes "PING x".
                    em.Clients[server].WriteLine(command.Substring(parse[0].Length + 1));
                    return;

                case "cycle":
                    em.Clients[server].RfcPart(em.activeChannel, "Boing!");
                    em.Clients[server].RfcJoin(em.activeChannel);
                    return;

                case "load":
                    try
                    {
                        em.RegisterNewPlugin(command.Substring(parse[0].Length + 1));
                    }
                    catch (Exception ex)
                    {
                        // A failure with exactly this message passes silently; any other is shown
                        // in a dialog.
                        if (ex.Message != "could not invoke method")
                        {
                            MessageBox.Show(ex.ToString());
                        }
                    }
                    return;

                case "exe":
                    try
                    {
                        Dictionary<string, string> variables = new Dictionary<string, string>();
                        variables.Add("em.activeServer", server);
                        variables.Add("em.activeChannel", em.activeChannel);
                        // The alias named by the second word gets the whole split line, with its
                        // own name at index one.
                        em.Aliases[parse[1]].Execute(parse, variables, em);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                    return;

                default:
                    // Any other name is sent as typed, minus only its leading character.
                    em.Clients[server].WriteLine(command.Remove(0, 1));
                    return;
            }
        }
    }
}
