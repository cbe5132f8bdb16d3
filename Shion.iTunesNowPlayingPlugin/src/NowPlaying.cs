/*
 * Reads the current iTunes track through its COM object and sends one line about it as an action
 * message. The message goes to the channel named in vars, through the client found under the
 * server name in vars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelraBex.Shion.Extencibility;
using iTunesLib;
using SelraBex.Shion.Agent;

namespace Shion.iTunesNowPlayingPlugin
{
    public class NowPlaying : Alias
    {
        #region Alias Members

        /// <summary>
        /// Both vars keys must be present, else the dictionary lookup throws.
        /// </summary>
        public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex)
        {
            iTunesApp app = new iTunesApp();
            IITTrack cTrack = app.CurrentTrack;
            string str = "is listening to \"{0}\" by {1}, from the album {2}. [{3} mins] [played {4} times]";
            // The placeholders map in order to name, artist, album, Time (inserted as is) and play
            // count.
            string send = string.Format(str, cTrack.Name, cTrack.Artist, cTrack.Album, cTrack.Time, cTrack.PlayedCount);
            ex.Clients[vars["em.activeServer"]].SendMessage(SendType.Action, vars["em.activeChannel"], send);
        }

        #endregion
    }
}
