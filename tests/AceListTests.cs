/*
 * Runs ZentaNo with --in on a folder of three text files and one source file, checking the counts,
 * lists and fileName.txt that the internal lister produces. Test parallelization is turned off for
 * the whole assembly, and each test gets its own Run folder.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>ZentaNo --in: the internal lister AceList.</summary>
    public class AceListTests
    {
        static Run Folder()
        {
            return new Run().Write("a.txt", "stone\nstone again\n").Write("b.txt", "no match\n")
                .Write("sub/c.txt", "a stone below\n").Write("d.cs", "stone\n");
        }

        [Fact]
        public void CountsEachFileOfTheCurrentFolder()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("zentano --in -c stone '*.txt'"));
                Assert.Equal("a.txt: 2\nb.txt: 0\n", r.Out);
                // Without -r the list holds bare names, each ended by CRLF, and b.txt is still
                // counted with 0.
                Assert.Equal("a.txt\r\nb.txt\r\n", r.Read("fileName.txt"));
            }
        }

        [Fact]
        public void WalksSubfoldersWithFullPaths()
        {
            using (Run r = Folder())
            {
                Assert.Equal(0, r.Sh("zentano --in -r -l stone '*.txt'"));
                Assert.Contains(Path.Combine(r.Dir, "sub", "c.txt"), r.Out);
                // A lone "." walks them too, even without -r.
                Assert.Equal(0, r.Sh("zentano --in -l below ."));
                Assert.Equal(Path.Combine(r.Dir, "sub", "c.txt") + "\n", r.Out);
            }
        }

        [Fact]
        public void ShowsTheExpressionAndListsByRegex()
        {
            using (Run r = Folder())
            {
                // The trailing i lets the bracket match a.txt and d.cs despite the capitals, and
                // --re prints the expression before the counts.
                Assert.Equal(0, r.Sh("zentano --in --re -c stone '/^[AD]\\.(TXT|CS)$/i'"));
                Assert.Equal("Regular expression: ^[AD]\\.(TXT|CS)$\na.txt: 2\nd.cs: 1\n", r.Out);
            }
        }

        [Fact]
        public void ReportsARegexThatDoesNotCompile()
        {
            using (Run r = Folder())
            {
                // Under -q and -b1, an expression that does not compile ends with exit code 1 and
                // the exception on standard error, not an unhandled crash.
                Assert.Equal(1, r.Sh("zentano --in -q -b1 stone '/[a/'"));
                Assert.Contains("ArgumentException", r.Err);
                Assert.DoesNotContain("Unhandled", r.Err);
            }
        }
    }
}
