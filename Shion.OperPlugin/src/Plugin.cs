/*
 * Registers the oper plug-in with the manager: its descriptive data and a StatsRawCapture raw-line
 * handler, both under the key OperPlugin, then builds an OperScript on the same manager.
 */
using System;
using SelraBex.Shion.Extencibility;

namespace Shion.OperPlugin
{
    public class Plugin : IPlugin
    {
        public void Load(ExtencibilityManager e)
        {
            e.Plugins.Add("OperPlugin", new ExtencibilityManager.PluginData("Oper Plugin", "(C) 2009 SelraBex Systems", "SelraBex Systems", "Gives IRC operators a menu of oper commands and a Stats window", GetType().Assembly.GetName().Version));
            e.OnRaw.Add("OperPlugin", new StatsRawCapture());
            new OperScript(e);
        }
    }
}
