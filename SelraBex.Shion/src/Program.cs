using System;
using System.Windows.Forms;

namespace SelraBex.Shion
{
    static class Program
    {
        /// <summary>
        /// The main window; plug-ins reach its thread through PluginSupport.Invoke.
        /// </summary>
        public static Form1 Form1Data;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form1Data = new Form1();
            Application.Run(Form1Data);
        }
    }
}
