/*
 * Echoes STATS replies to the active server's console as raw messages arrive, adding a closing
 * line when the end-of-stats reply comes; all other replies are ignored.
 */
using SelraBex.Shion.Extencibility;
using SelraBex.Shion.Agent;
using System.Windows.Forms;

namespace Shion.OperPlugin
{
    public class StatsRawCapture : OnRaw
    {
        public void Execute(IrcEventArgs e, ExtencibilityManager em)
        {
            // Replies with numeric code 223 are written as their complete raw line, unchanged.
            if (e.Data.ReplyCode == (ReplyCode)223)
            {
                em.ConsoleWrite(em.activeServer, e.Data.RawMessage);
            }
            else if (e.Data.ReplyCode == ReplyCode.RPL_ENDOFSTATS)
            {
                em.ConsoleWrite(em.activeServer, "End of /STATS report");
            }
        }
    }
    
}
