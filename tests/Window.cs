using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// SideAce's Form1 built in the test process, on the display, with a temporary working folder
    /// that holds ACE; menu items are clicked through the form's MainMenuStrip.
    /// </summary>
    class Window : IDisposable
    {
        public readonly Run R = new Run();
        public readonly SideAce.Form1 F;
        readonly string previous = Environment.CurrentDirectory;

        public Window(string ace)
        {
            R.Write("ACE", ace);
            Environment.CurrentDirectory = R.Dir;
            F = new SideAce.Form1();
            F.Show();
            Pump(1000);
        }

        public void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Click(params string[] path)
        {
            ToolStripItemCollection items = F.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
            Pump(200);
        }

        /// <summary>Presses keys on the window through xdotool while the form pumps its messages.</summary>
        public void Keys(string keys)
        {
            Process xdotool = Process.Start("xdotool", "search --onlyvisible --name ^SideAce$ windowfocus --sync key " + keys);
            while (!xdotool.HasExited) Pump(100);
            Pump(300);
        }

        public string Text
        {
            get { return F.Controls.OfType<TextBox>().First().Text; }
        }

        public void Dispose()
        {
            if (!F.IsDisposed) F.Close();
            F.Dispose();
            Pump(300);
            Environment.CurrentDirectory = previous;
            R.Dispose();
        }
    }
}
