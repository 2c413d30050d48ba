using System;
using System.Windows.Forms;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The first argument, when given, is the
        /// recording Form1 opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
