/*
 * Contract for a handler given one raw server event and the manager.
 */
using SelraBex.Shion.Agent;

namespace SelraBex.Shion.Extencibility
{
    public interface OnRaw
    {
        void Execute(IrcEventArgs e, ExtencibilityManager em);
    }
}
