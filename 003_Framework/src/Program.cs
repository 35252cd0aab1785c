using System;
using System.Windows.Forms;
using Framework.View;

namespace Framework
{
    static class Program
    {
        /// <summary>
        /// Starts the program: licences, the plug-in selector, the plug-in list and the
        /// remote-control server; ends the remote server and the process when the selector closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Models.InitLicense();
            var selector = new Form_Selector();
            Conts.SetSelectorView(selector);
            // Every cross-thread call marshals through the selector, so its handle must exist
            // before the remote-control server can call back.
            selector.CreateControl();
            var handle = selector.Handle;
            Models.InitSelectorProperty();
            selector.ListPlugIns();
            Conts.ShowLogView();
            Application.Run(selector);
            ScpiPackBase.Finish();
            Environment.Exit(0);
        }
    }
}
