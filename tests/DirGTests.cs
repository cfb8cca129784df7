/*
 * Runs DirG on temporary folders and checks the full paths it prints, the -g limit to the current
 * folder, the --re line, names that hold regex operators, and the help and version exits.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class DirGTests
    {
        static Run Folder()
        {
            return new Run().Write("a.txt", "").Write("b.cs", "").Write("sub/c.txt", "");
        }

        [Fact]
        public void ListsFullPathsThroughSubfolders()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("dirg '*.txt'"));
                // Without -g the listing walks sub, and the ordinal sort puts a.txt before
                // sub/c.txt.
                Assert.Equal(Path.Combine(r.Dir, "a.txt") + "\n" + Path.Combine(r.Dir, "sub", "c.txt") + "\n", r.Out);
            }
        }

        [Fact]
        public void VergeKeepsToTheCurrentFolderButALoneDotWalks()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("dirg -g '*.txt'"));
                Assert.Equal(Path.Combine(r.Dir, "a.txt") + "\n", r.Out);
                r.Sh("dirg -g");
                // With no wildcard a star is used, so -g lists a.txt and b.cs. Splitting on
                // newlines leaves an empty tail, hence the minus one, and a lone dot adds
                // sub/c.txt for three.
                Assert.Equal(2, r.Out.Split('\n').Length - 1);
                r.Sh("dirg -g .");
                Assert.Equal(3, r.Out.Split('\n').Length - 1);
            }
        }

        [Fact]
        public void ShowsTheExpressionAndReportsABadOne()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("dirg --re '*.txt'"));
                Assert.StartsWith("Regular expression: ^.*\\.txt$\n", r.Out);
                // A pattern that does not compile still exits 0, with nothing on standard output.
                Assert.Equal(0, r.Sh("dirg '/[a/'"));
                Assert.Equal("", r.Out);
                Assert.NotEqual("", r.Err);
                Assert.DoesNotContain("Unhandled", r.Err);
            }
        }

        [Fact]
        public void NamesWithOperatorsAndPlainExpressions()
        {
            using (Run r = new Run().Write("a(1).txt", "").Write("a1.txt", "").Write("d(2)", "").Write("d2", "").Write("Abc", ""))
            {
                r.Sh("dirg -g 'a(1)*.txt'; dirg -g 'a(1).txt'; dirg -g 'd(2)'; dirg -g /abc/i; dirg -g '[ab]*['");
                // Five runs give four lines. Parentheses stay literal, so both a(1) wildcards find
                // a(1).txt alone and d(2) skips d2, /abc/i finds Abc, and the last run prints
                // nothing.
                Assert.Equal(r.At("a(1).txt") + "\n" + r.At("a(1).txt") + "\n" + r.At("d(2)") + "\n" + r.At("Abc") + "\n", r.Out);
                Assert.DoesNotContain("Unhandled", r.Err);
            }
        }

        [Fact]
        public void HelpAndVersionExit()
        {
            using (Run r = Folder())
            {
                Assert.Equal(2, r.Sh("dirg --version"));
                Assert.Equal("DirG Version 1.01\n\nDirG --help\n\n", r.Err);
                Assert.Equal(1, r.Sh("dirg --help -q"));
                Assert.Contains("DirG -g\n", r.Out);
            }
        }
    }
}
