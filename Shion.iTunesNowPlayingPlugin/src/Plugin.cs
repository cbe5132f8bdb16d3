/*
 * When the host calls Load, registers the plugin's description under "ItunesNP" and binds the
 * alias "np" to a new NowPlaying.
 */
using System;
using SelraBex.Shion.Extencibility;

namespace Shion.iTunesNowPlayingPlugin
{
    public class Plugin : IPlugin
    {
        #region IPlugin Members

        public void Load(ExtencibilityManager e)
        {
            // The reported version is read from this assembly's own metadata.
            e.Plugins.Add("ItunesNP", new ExtencibilityManager.PluginData("iTunes Now Playing Plugin", "(C) 2009 SelraBex Systems", "SelraBex Systems", "Allows you to type /exe np to show currently played song", this.GetType().Assembly.GetName().Version));
            e.Aliases.Add("np", new NowPlaying());
        }

        #endregion
    }
}
