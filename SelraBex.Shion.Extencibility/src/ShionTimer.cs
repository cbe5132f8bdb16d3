/*
 * A timer that starts itself on construction and runs a stored command on a fixed server through
 * Executer at each interval. It counts runs, and once the count reaches Times it stops and
 * disposes itself on the next tick. For example, Times 3 executes on three ticks and stops on the
 * fourth, while Times 0 repeats without limit.
 */
namespace SelraBex.Shion.Extencibility
{
    public class ShionTimer : System.Timers.Timer
    {
        int _Times = 0;
        string _Command;
        string _Server;
        ExtencibilityManager em;

        /// <summary>
        /// Without an explicit server, the manager's active server is read once here, so later
        /// changes to activeServer do not redirect this timer.
        /// </summary>
        public ShionTimer(ExtencibilityManager e, string command, int times, int milliseconds) : this(e, command, times, milliseconds, e.activeServer)
        {
        }

        int runs = 0;

        public ShionTimer(ExtencibilityManager e, string command, int times, int milliseconds, string server) {
            em = e;
            _Server = server;
            _Command = command;
            _Times = times;
            this.Interval = milliseconds;
            this.Elapsed += ShionTimer_Elapsed;
            this.Start();
        }
        public void ShionTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            if (runs < Times || Times == 0) { 
            Executer.Execute(em, Command, _Server);
            runs++;
            } else {
                Stop();
                Dispose();
            }
        }
        public string Command {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }
        public int Times {
            get {
            return _Times;
            }
            set
            {
                _Times = value;
            }
        }
    }
}
