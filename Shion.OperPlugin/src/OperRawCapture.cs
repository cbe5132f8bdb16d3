/*
 * Implements the OnRaw hook, but Execute ignores every raw message it receives.
 */
using SelraBex.Shion.Extencibility;
using SelraBex.Shion.Agent;
using System.Windows.Forms;


namespace Shion.OperPlugin
{
    public class OperRawCapture : OnRaw
    {
        public void Execute(IrcEventArgs e, ExtencibilityManager em)
        {
        }
    }
}
