/*
 * Entry point that enables visual styles and runs the menu form as the main window. The
 * application ends when that window closes.
 */
using System;
using System.Windows.Forms;

namespace ExamplePublisherClient
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MenuView());
        }
    }
}
