/*
 * These xUnit tests drive SideAce in two ways. Window builds its Form1 inside the test process, in
 * a folder holding ACE, then clicks menu items and pumps messages. Run's Sh starts the sideace
 * command in a shell, where xdotool finds the window, presses keys and reads its position. Each
 * test then checks the form's text, its bounds or the files left in the folder.
 */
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
            // A month/day/year culture: a change within the same minute is still seen.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // The 120-character line must come back cut to under 100 characters and ending in
            // "x+".
            using (Window w = new Window("first line\n" + new string('x', 120) + "\n"))
            {
                // The TextBox holds Windows line ends, so ACE's "\n" shows up as "\r\n".
                string[] lines = w.Text.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
                Assert.Equal("first line", lines[0]);
                Assert.EndsWith("x+", lines[1]);
                Assert.True(lines[1].Length < 100);
                // Waiting over a second gives the rewritten ACE a later time stamp than the one
                // the form last read; Pump then gives the form time to notice and reload.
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
                // Ticks run on the UI thread while the menu click is being handled. The timer
                // reads the dialog's first Label and closes the dialog itself, so no key press is
                // needed.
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
    
        [Fact]
        public void LeaveWritesTheLinesInTheChosenEncoding()
        {
            using (Window w = new Window("琴\r\nx\n"))
            {
                w.Click("Encode", "EUC-JP");
                w.Click("File", "Leave");
                Assert.True(w.F.IsDisposed);
                // EUC-JP writes the character as B6 D7. The "\r\n" becomes a single 0A, then "x"
                // (78) and 0A follow.
                Assert.Equal(new byte[] { 0xB6, 0xD7, 0x0A, 0x78, 0x0A }, File.ReadAllBytes(w.R.At("ACE")));
            }
        }

        [Fact]
        public void ExitDeletesAce()
        {
            using (Window w = new Window("a\n"))
            {
                w.Click("File", "Exit");
                Assert.True(w.F.IsDisposed);
                Assert.False(File.Exists(w.R.At("ACE")));
            }
        }

        [Fact]
        public void LargeFillsTheScreenAndStandardReturnsToTheCorner()
        {
            using (Window w = new Window("a\n"))
            {
                System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
                w.Click("Help", "Large");
                // Large spans the full screen width and leaves a 43-pixel strip at the bottom.
                Assert.Equal(new System.Drawing.Rectangle(0, 0, screen.Width, screen.Height - 43), w.F.Bounds);
                w.Click("Help", "Standard");
                // Standard is 677 by 491, placed in the bottom-right corner above that strip.
                Assert.Equal(new System.Drawing.Rectangle(screen.Width - 677, screen.Height - 43 - 491, 677, 491), w.F.Bounds);
                // The form's first Button widens the window to the screen width, and F5 brings
                // back the standard width of 677.
                w.F.Controls.OfType<Button>().First().PerformClick();
                w.Pump(200);
                Assert.Equal(screen.Width, w.F.Width);
                w.Keys("F5");
                Assert.Equal(677, w.F.Width);
            }
        }

        [Fact]
        public void ClickOnTheStatusLabelClearsTheTextBox()
        {
            using (Window w = new Window("a line\n"))
            {
                Assert.Equal("a line\r\n", w.Text);
                // Clicking the first status item leaves a single space in the TextBox.
                w.F.Controls.OfType<StatusStrip>().First().Items[0].PerformClick();
                Assert.Equal(" ", w.Text);
            }
        }

        [Fact]
        public void StartMarksAceAndASecondStartExits()
        {
            // An ACE that already holds text makes the start exit with code 0 and leave the file
            // as it was.
            using (Run r = new Run().Write("ACE", "busy\n"))
            {
                Assert.Equal(0, r.Sh("sideace"));
                Assert.Equal("busy\n", r.Read("ACE"));
                File.Delete(r.At("ACE"));
                // Once ACE is deleted, a started window writes a single space into it, copied to
                // "marked" before F3 closes the window. F3 also deletes ACE, as Exit does.
                r.Sh("sideace > /dev/null 2>&1 & W=$(timeout 20 xdotool search --sync --onlyvisible --name '^SideAce$' | head -1); sleep 2; " +
                    "cat ACE > marked; xdotool windowfocus --sync $W key F3; wait");
                Assert.Equal(" ", r.Read("marked"));
                Assert.False(File.Exists(r.At("ACE")));
            }
        }

        [Fact]
        public void CommandLineChoosesTheEncodingAndTheCorner()
        {
            using (Run r = new Run())
            {
                // Octal 347 220 264 is the UTF-8 form of the character. With -e2, Alt+F then L
                // saves it through File > Leave in Shift_JIS as 8B D5, followed by 0A.
                r.Sh("sideace -e2 > /dev/null 2>&1 & W=$(timeout 20 xdotool search --sync --onlyvisible --name '^SideAce$' | head -1); sleep 1; " +
                    "printf '\\347\\220\\264\\n' > ACE; sleep 2; xdotool windowfocus --sync $W key alt+f; sleep 1; xdotool key l; wait");
                Assert.Equal(new byte[] { 0x8B, 0xD5, 0x0A }, File.ReadAllBytes(r.At("ACE")));
                r.Sh("rm ACE; for c in 1 2 3 4; do sideace -c$c > /dev/null 2>&1 & W=$(timeout 20 xdotool search --sync --onlyvisible --name '^SideAce$' | head -1); " +
                    "sleep 2; xdotool getwindowgeometry $W | sed -n 's/ *Position: \\([0-9]*,[0-9]*\\).*/\\1/p'; xdotool windowfocus --sync $W key F3; wait; done");
                string[] corners = r.Out.Split('\n');
                // x comes from the -c2 window's left edge and y from the -c3 window's top edge.
                // The expected order is top-left, top-right, bottom-right, bottom-left, then an
                // empty entry after the last newline.
                string x = corners[1].Split(',')[0], y = corners[2].Split(',')[1];
                Assert.Equal(new[] { "0,0", x + ",0", x + "," + y, "0," + y, "" }, corners);
                Assert.NotEqual("0", x);
                Assert.NotEqual("0", y);
                // A number too large for an int counts as none, and the window still opens.
                r.Sh("sideace -c99999999999 > /dev/null 2>&1 & W=$(timeout 20 xdotool search --sync --onlyvisible --name '^SideAce$' | head -1); " +
                    "echo $W; xdotool windowfocus --sync $W key F3; wait");
                // If the window never appeared, the echo would print only a newline.
                Assert.NotEqual("\n", r.Out);
            }
        }

        [Fact]
        public void VersionTextWithAndWithoutComments()
        {
            using (Run r = new Run())
            {
                // -V writes version.txt with a padded line for each option and creates no ACE.
                Assert.Equal(0, r.Sh("sideace -V"));
                Assert.Equal("SideAce C# Version 1.01\n\nSideAce -c4   \nSideAce -e2   \nSideAce -p    \nSideAce -V    \nSideAce -VC   \n",
                    r.Read("version.txt"));
                Assert.False(File.Exists(r.At("ACE")));
                // -VC writes the same list with a comment after each option.
                Assert.Equal(0, r.Sh("sideace -VC"));
                Assert.Contains("SideAce -e2   # 1: EUC-JP. 2: Shift_JIS. 3: UTF-8 \n", r.Read("version.txt"));
                Assert.False(File.Exists(r.At("ACE")));
            }
        }
    }
}
