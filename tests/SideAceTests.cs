using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class SideAceTests
    {
        [Fact]
        public void ShowsTheLinesAndReloadsWhenAceChanges()
        {
            using (Window w = new Window("first line\n" + new string('x', 120) + "\n"))
            {
                string[] lines = w.Text.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
                Assert.Equal("first line", lines[0]);
                Assert.EndsWith("x+", lines[1]);
                Assert.True(lines[1].Length < 100);
                System.Threading.Thread.Sleep(1100);
                w.R.Write("ACE", "second\n");
                w.Pump(1000);
                Assert.Equal("second\r\n", w.Text);
            }
        }

        [Fact]
        public void HelpVersionShowsTheNumber()
        {
            using (Window w = new Window("a\n"))
            {
                string shown = null;
                Timer timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<SideAce.Version>().FirstOrDefault();
                    if (dialog == null) return;
                    timer.Stop();
                    shown = dialog.Controls.OfType<Label>().First().Text;
                    dialog.Close();
                };
                timer.Start();
                w.Click("Help", "Version");
                Assert.Equal("SideAce C# Version 1.01", shown);
            }
        }
    }
}
