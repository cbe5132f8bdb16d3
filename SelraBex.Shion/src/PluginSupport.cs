/*
 * Passes a delegate to Program.Form1Data.Invoke and returns that call's result.
 */
using System;

namespace SelraBex.Shion
{
    public class PluginSupport {
        public static object Invoke(Delegate method) {
            return Program.Form1Data.Invoke(method);
        }
    }
}
