using System;
using System.Windows.Forms;

namespace RinexTool
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The main form's lifetime bounds the whole application; closing it ends the message
            // loop.
            Application.Run(new MainFormView());
        }
    }
}
