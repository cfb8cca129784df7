/*
 * Runs ZentaNo through its listing modes: the default and --dir listings, -r walking, -u with
 * Unix-style wildcards and /re/ expressions, the -# code page, the batch files that --bat writes,
 * the --ace hand-off to SideAce and the manual opened by -p. Each test reads back standard output
 * or the files the run leaves.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>ZentaNo's listing modes through stubs/cmd.exe, -#, --bat and --ace.</summary>
    public class ListingTests
    {
        static Run Folder()
        {
            return new Run().Write("p1.txt", "stone\nstone\n").Write("p2.txt", "fame\n")
                .Write("sub/p3.txt", "stone fame\n").Write("sub/c.cs", "new Regex(re)\n");
        }

        [Fact]
        public void DirListsTheCurrentFolder()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("zentano -c stone 'p*.txt'"));
                Assert.Equal("p1.txt: 2\np2.txt: 0\n", r.Out);
                // The plain run and -u --dir both print bare names, with p2.txt counted as 0.
                Assert.Equal(0, r.Sh("zentano -u -c stone --dir 'p*.txt'"));
                Assert.Equal("p1.txt: 2\np2.txt: 0\n", r.Out);
            }
        }

        [Fact]
        public void DirWalksSubfoldersWithR()
        {
            using (Run r = Folder())
            {
                // -r lists full paths, so -H puts the whole path of sub/c.cs before the line.
                Assert.Equal(0, r.Sh("zentano -H -r Regex '*.cs'"));
                Assert.Equal(Path.Combine(r.Dir, "sub", "c.cs") + ": new Regex(re)\n", r.Out);
            }
        }

        [Fact]
        public void UnixNotationThroughLs()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("zentano -u -c stone 'p*.txt'"));
                Assert.Equal("p1.txt: 2\np2.txt: 0\n", r.Out);
                Assert.Equal(0, r.Sh("zentano -c -u -r --re fame '/^p.*\\.txt$/'"));
                // Under -u with -r or -g, paths are the folder joined to the name by backslashes,
                // so the expected text is built by hand rather than with Path.Combine.
                Assert.Equal("Regular expression: ^p.*\\.txt$\n" + r.Dir + "\\p1.txt: 0\n" + r.Dir + "\\p2.txt: 1\n" +
                    r.Dir + "\\sub\\p3.txt: 1\n", r.Out);
                Assert.Equal(0, r.Sh("zentano -c -u -g fame '/^P[0-9]/i'"));
                Assert.Equal(r.Dir + "\\p1.txt: 0\n" + r.Dir + "\\p2.txt: 1\n", r.Out);
                // With -p- the same -u -g run prints bare names, and [!f]*.txt keeps both p files.
                Assert.Equal(0, r.Sh("zentano -c -u -g -p- fame '[!f]*.txt'"));
                Assert.Equal("p1.txt: 0\np2.txt: 1\n", r.Out);
                // Brackets, braces, bars and plus signs in a name are literal; /re/ needs no meta character.
                r.Write("a(1).txt", "fame\n").Write("a1.txt", "fame\n").Write("d(2)", "fame\n").Write("d2", "fame\n");
                r.Sh("zentano -l -u -r fame 'a(1)*.txt'; zentano -l -u -r fame 'a(1).txt'; zentano -l -u -r fame 'd(2)'; " +
                    "zentano -l -u -r fame /P2/i");
                // Each run prints one line: d(2) skips d2, and /P2/i finds p2.txt alone.
                Assert.Equal(r.Dir + "\\a(1).txt\n" + r.Dir + "\\a(1).txt\n" + r.Dir + "\\d(2)\n" + r.Dir + "\\p2.txt\n", r.Out);
            }
        }

        [Fact]
        public void CodePageAndBatchFiles()
        {
            using (Run r = Folder())
            using (Run home = new Run())
            {
                // C: the README's way: a link to a folder outside the searched tree.
                r.Sh("export HOME='" + home.Dir + "'; mkdir -p ~/C/ZentaNo; ln -s ~/C C:");
                // -# with -V prints the code page and exits 2.
                Assert.Equal(2, r.Sh("zentano -# -V"));
                Assert.Equal("65001\n", r.Out);
                // HOME is set only in the earlier sh call, so these runs reach the batch folder
                // through the C: link, which stays in the working folder.
                r.Sh("zentano --bat -c stone 'p*.txt'; zentano --bat -r -c stone 'p*.txt'; zentano -u --bat -c stone 'p*.txt'");
                Assert.Equal(0, r.Sh("zentano -u -r --bat -c stone '*.txt'"));
                Assert.Contains(r.Dir + "\\sub\\p3.txt: 1\n", r.Out);
                // Each batch file holds just the command line of its mode, with no line end. The
                // LS_R_1 line leaves two spaces where the wildcard is empty.
                Assert.Equal("DIR /B p*.txt > fileName.txt", r.Read("C:/ZentaNo/DIR_B.bat"));
                Assert.Equal("DIR /S /B p*.txt > fileName.txt", r.Read("C:/ZentaNo/DIR_S_B.bat"));
                Assert.Equal("ls -1 p*.txt > fileName.txt", r.Read("C:/ZentaNo/LS_1.bat"));
                Assert.Equal("ls -R -1  > fileName.txt", r.Read("C:/ZentaNo/LS_R_1.bat"));
            }
        }

        [Fact]
        public void AceStartsSideAceOnTheOutput()
        {
            using (Run r = new Run().Write("Samuel.txt", "琴を弾く\nダビデ\n立琴の音\n"))
            {
                File.Copy(Path.Combine(Run.Bin("003_SideAce"), "SideAce.exe"), r.At("SideAce.exe"));
                // Standard output goes to the file ACE and standard error to zentano.err. xdotool
                // then waits for the SideAce window by its title and presses alt+f, then l.
                Assert.Equal(0, r.Sh("zentano --ace -8 琴 Samuel.txt > ACE 2> zentano.err"));
                // File > Leave writes back the lines SideAce loaded.
                r.Sh("W=$(timeout 20 xdotool search --sync --onlyvisible --name '^SideAce$' | head -1); sleep 2; " +
                    "xdotool windowfocus --sync $W key alt+f; sleep 1; xdotool key l; sleep 2");
                // Only the two lines that hold the searched character remain in ACE.
                Assert.Equal("琴を弾く\n立琴の音\n", r.Read("ACE"));
            }
        }
    
        [Fact]
        public void POpensTheManualWithTheDesktopsViewer()
        {
            // A desktop entry of the test's own stands in for the PDF viewer that xdg-open picks.
            using (Run r = new Run().Write("ACE", "")
                .Write("config/mimeapps.list", "[Default Applications]\napplication/pdf=view.desktop\n")
                .Write("data/applications/view.desktop", "[Desktop Entry]\nType=Application\nName=view\nExec=sh viewer %f\n")
                .Write("viewer", "echo \"$1\" >> opened\n"))
            {
                string desktop = "export XDG_CONFIG_HOME=$PWD/config XDG_DATA_HOME=$PWD/data; ";
                // The XDG variables point at the test's config and data folders, so the viewer
                // script appends each opened path to opened. Both programs open the same path, and
                // ACE is gone afterward.
                Assert.Equal(0, r.Sh(desktop + "zentano -p && sideace -p && sleep 3"));
                Assert.Equal("/ZentaNo/ZentaNo.pdf\n/ZentaNo/ZentaNo.pdf\n", r.Read("opened"));
                Assert.False(File.Exists(r.At("ACE")));
            }
        }
    }
}
