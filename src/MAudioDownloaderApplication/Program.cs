/*
 * Starts the program on a single-threaded apartment thread, as Windows Forms requires, and runs
 * MainForm until that window closes.
 */
using System;
using System.Windows.Forms;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Точка входа приложения
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
