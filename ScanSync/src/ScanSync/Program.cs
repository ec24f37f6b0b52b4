using System;
using System.Windows.Forms;
using System.Threading;

namespace ScanSync
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Create Mutex
            Boolean bNoDuplicates;
            // The named mutex is shared across processes in the session. If another instance
            // already created it, bNoDuplicates is false and this one quits before opening a form.
            System.Threading.Mutex m=new Mutex(true, "ScanSync", out bNoDuplicates);
            if (bNoDuplicates != true)
            {
                MessageBox.Show("Scan Sync is already running!");
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
            // Since we are using the m mutex, let's KeepAlive to assure it does not garbage collect m
            // until all threads in the application are closed down.
            GC.KeepAlive(m);
        }
    }
}
