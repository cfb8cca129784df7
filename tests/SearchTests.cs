/*
 * Runs ZentaNo searches on files each test writes, and compares standard output and exit codes for
 * output forms, exit status over several files, folders met by -r, limits and context, matching
 * options, several patterns, standard input, file-name lists, encodings, control characters,
 * timing, help and version.
 */
using Xunit;

namespace Tests
{
    /// <summary>ZentaNo's search jobs, run as the README starts ZentaNo, on files the test writes.</summary>
    public class SearchTests
    {
        static Run Poems()
        {
            return new Run().Write("p1.txt", "a stone\nno\nbig stone\n").Write("p2.txt", "apple\n");
        }

        [Fact]
        public void OutputForms()
        {
            using (Run r = Poems())
            {
                Assert.Equal(0, r.Sh("zentano stone p1.txt"));
                Assert.Equal("a stone\nbig stone\n", r.Out);
                // In order: -c counts both files, -l lists p1.txt, -L lists p2.txt, and --ce
                // counts p1.txt alone, the file with hits.
                r.Sh("zentano -c stone 'p*.txt'; zentano -l stone 'p*.txt'; zentano -L stone 'p*.txt'; zentano --ce stone 'p*.txt'");
                Assert.Equal("p1.txt: 2\np2.txt: 0\np1.txt\np2.txt\np1.txt: 2\n", r.Out);
                // With -T10 the name and the right-aligned number fill ten columns: six for
                // p1.txt, three spaces and one digit.
                r.Sh("zentano -H stone p1.txt; zentano -n stone p1.txt; zentano -H -n -T10 stone p1.txt");
                Assert.Equal("p1.txt: a stone\np1.txt: big stone\n1: a stone\n3: big stone\n" +
                    "p1.txt   1: a stone\np1.txt   3: big stone\n", r.Out);
                // A name of wide characters is padded by its screen cells, or cut short before the number.
                r.Write("琴琴琴.txt", "stone\n");
                // Each of the three wide characters takes two cells, so the name fills ten. -T13
                // leaves two spaces before the 1 and -T12 leaves one, and all four option sets
                // give that same pair.
                r.Sh("for o in stone '-m3 stone' '-e stone -e-' '-m3 -e stone -e-'; do " +
                    "zentano -H -n -T13 $o 琴琴琴.txt; zentano -H -n -T12 $o 琴琴琴.txt; done");
                Assert.Equal(new System.Text.StringBuilder().Insert(0, "琴琴琴.txt  1: stone\n琴琴琴.txt 1: stone\n", 4).ToString(), r.Out);
                r.Write("separate.txt", " | ");
                // -S takes the separator from separate.txt, and --label names standard input IN;
                // p2.txt adds no line.
                r.Sh("zentano -H -S stone p1.txt; echo 'in stone' | zentano -H --label=IN stone - p2.txt");
                Assert.Equal("p1.txt | a stone\np1.txt | big stone\nIN: in stone\n", r.Out);
            }
        }

        [Fact]
        public void FoundHoldsWhenALaterFileHasNoHit()
        {
            using (Run r = Poems())
            {
                Assert.Equal(0, r.Sh("zentano -H stone 'p*.txt'"));
                // The exit is 0 when any file has a hit, even though p2.txt has none, and 1 when
                // no file does.
                Assert.Equal(1, r.Sh("zentano -H pear 'p*.txt'"));
            }
        }

        [Fact]
        public void FoldersInTheListAreSkipped()
        {
            using (Run r = Poems().Write(".git/config", "x stone\n").Write("sub/q.txt", "stone\n"))
            {
                // -r with '*' reaches .git/config and sub/q.txt, and the run must still end with
                // hits and no unhandled exception.
                Assert.Equal(0, r.Sh("zentano -l -r stone '*'"));
                Assert.DoesNotContain("Unhandled", r.Err);
                Assert.Contains("sub/q.txt", r.Out);
            }
        }

        [Fact]
        public void LimitsAndContext()
        {
            using (Run r = new Run().Write("c.txt", "l1\nl2 hit\nl3\nl4\nl5 hit\nl6\nl7\n"))
            {
                r.Sh("zentano -m2 hit c.txt");
                Assert.Equal("l2 hit\nl5 hit\n", r.Out);
                r.Sh("zentano -A1 hit c.txt");
                // -A1 adds the line after each hit and -B1 the line before, and a -- line closes
                // each block.
                Assert.Equal("l2 hit\nl3\n--\nl5 hit\nl6\n--\n", r.Out);
                r.Sh("zentano -B1 hit c.txt");
                Assert.Equal("l1\nl2 hit\n--\nl4\nl5 hit\n--\n", r.Out);
                // -m1 still prints the context around its one hit, l3 included.
                r.Sh("zentano -m1 -C1 hit c.txt");
                Assert.Equal("l1\nl2 hit\nl3\n--\n", r.Out);
                // A hit that closes a block starts its own, and one near the end still prints; from
                // a file, with an encoding and from standard input, one pattern or several.
                r.Write("h.txt", "a hit\nb hit\nc\nd\ne hit\n");
                r.Sh("for o in hit '-m5 hit' '-e hit -e-' '-m5 -e hit -e-'; do zentano -A1 $o h.txt; " +
                    "zentano --encoding=UTF8 -A1 $o h.txt; zentano -k -A1 $o < h.txt; done");
                // Four option sets by three ways of reading make twelve runs, so the expected
                // blocks are repeated twelve times.
                Assert.Equal(new System.Text.StringBuilder().Insert(0, "a hit\nb hit\n--\nb hit\nc\n--\nd\ne hit\n--\n", 12).ToString(), r.Out);
            }
        }

        [Fact]
        public void MatchingRules()
        {
            using (Run r = new Run().Write("d.txt", "Stone\nstone\nno\nsay no\n'no'\n"))
            {
                // -i counts both stone lines, -v counts the four lines without a lowercase stone,
                // and -x counts the one line that is exactly no.
                r.Sh("zentano -i -c stone d.txt; zentano -v -c stone d.txt; zentano -x -c no d.txt");
                Assert.Equal("d.txt: 2\nd.txt: 4\nd.txt: 1\n", r.Out);
                // Single quotes around the pattern are dropped, so 'no' finds all three lines with
                // no. Escaped quotes stay and find only the quoted line.
                r.Sh("zentano -c \"'no'\" d.txt; zentano -c \"\\\\'no\\\\'\" d.txt");
                Assert.Equal("d.txt: 3\nd.txt: 1\n", r.Out);
                // A pattern that does not compile exits 2 and names itself on standard error;
                // under -q the exit is 1.
                Assert.Equal(2, r.Sh("zentano '[bad' d.txt"));
                Assert.Contains("[bad", r.Err);
                Assert.Equal(1, r.Sh("zentano -q '[bad' d.txt"));
            }
        }

        [Fact]
        public void SeveralPatterns()
        {
            using (Run r = new Run().Write("d.txt", "Stone\nstone\nno\nsay\n").Write("patterns.txt", "Stone\nsay\n"))
            {
                // -e takes patterns up to -e-, here Stone and no, and -f reads Stone and say from
                // patterns.txt. Each form counts two lines.
                r.Sh("zentano -c -e Stone no -e- d.txt; zentano -c -f patterns.txt d.txt");
                Assert.Equal("d.txt: 2\nd.txt: 2\n", r.Out);
                // Inverted, a line is kept only when no pattern matches it.
                r.Sh("zentano -v -c -e Stone no -e- d.txt; zentano -v -n -m5 -T4 -e Stone no -e- d.txt");
                Assert.Equal("d.txt: 2\n   2: stone\n   4: say\n", r.Out);
            }
        }

        [Fact]
        public void StandardInput()
        {
            using (Run r = Poems())
            {
                // -k reads standard input, reported as stdin, and a - argument places it among the
                // named files in order.
                r.Sh("printf 'in stone\\nout\\n' | zentano -k -c stone");
                Assert.Equal("stdin: 1\n", r.Out);
                r.Sh("echo 'in stone' | zentano -c stone - p1.txt");
                Assert.Equal("stdin: 1\np1.txt: 2\n", r.Out);
                // A quoted file argument is pattern text, so standard input is read instead.
                r.Sh("echo 'in stone' | zentano -c stone \"'p1.txt'\"");
                Assert.Equal("stdin: 1\n", r.Out);
            }
        }

        [Fact]
        public void Lists()
        {
            using (Run r = Poems())
            {
                // -b- takes its files from fileName.txt, here p1.txt and e.txt with the <EUC-JP
                // suffix, and finds lines in both.
                r.Write("e.txt", new byte[] { 0xB6, 0xD7, 0x0A }).Write("fileName.txt", "p1.txt\ne.txt<EUC-JP\n");
                r.Sh("zentano -b- '琴|stone'");
                Assert.Equal("a stone\nbig stone\n琴\n", r.Out);
                Assert.Equal(0, r.Sh("zentano -b3 -c stone p1.txt"));
                Assert.Equal("p1.txt: 2\n", r.Out);
                r.Sh("zentano -j -c stone p1.txt; ls FNL*.txt");
                // -j leaves a file named FNL1- followed by two numbers, which ls prints after the
                // count.
                Assert.Matches("^p1.txt: 2\nFNL1-[0-9]+-[0-9]+.txt\n$", r.Out);
                // Without fileName.txt, -b- shows the help.
                r.Sh("rm fileName.txt");
                Assert.Equal(2, r.Sh("zentano -b- stone"));
                Assert.Contains("ZentaNo Version", r.Err);
                Assert.DoesNotContain("Unhandled", r.Err);
            }
        }

        [Fact]
        public void Encodings()
        {
            using (Run r = new Run())
            {
                r.Write("u.txt", "琴\n").Write("e.txt", new byte[] { 0xB6, 0xD7, 0x0A }).Write("s.txt", new byte[] { 0x8B, 0xD5, 0x0A });
                r.Write("w.txt", new byte[] { 0x63, 0x61, 0x66, 0xE9, 0x0A });
                r.Sh("zentano -8 琴 u.txt; zentano -Ke 琴 e.txt; zentano -Ks 琴 s.txt; zentano -Kw 琴 u.txt");
                Assert.Equal("琴\n琴\n琴\n琴\n", r.Out);
                r.Sh("zentano --encoding=CP1252 café w.txt; zentano --encoding=ISO-8859-1 café w.txt; zentano -y -c caf w.txt");
                Assert.Equal("café\ncafé\nw.txt: 1\n", r.Out);
                // An unknown encoding name exits 2, or 1 under -q, the same codes as a bad
                // pattern.
                Assert.Equal(2, r.Sh("zentano --encoding=NOPE x u.txt"));
                Assert.Equal(1, r.Sh("zentano -q --encoding=NOPE x u.txt"));
            }
        }

        [Fact]
        public void ControlCharacters()
        {
            using (Run r = new Run())
            {
                r.Write("atnd.exe", new byte[] { 0x77, 0x61, 0x74, 0x01, 0x0A });
                r.Write("plain.txt", "wat\n" + new string('x', 100) + "\n");
                Assert.Equal(0, r.Sh("zentano -c -[ 'wat\\^A' atnd.exe"));
                // -[ writes a copy of atnd.exe named CCC1- followed by two numbers, and reports
                // the count under the copy's name.
                Assert.Matches("^atnd.exe -> (CCC1-[0-9]+-[0-9]+.txt)\n\\1: 1\n$", r.Out);
                // The copy's name is taken from the second output line, and its text is read back.
                Assert.Equal("wat^A\n", r.Read(r.Out.Split('\n')[1].Split(':')[0]));
                r.Sh("zentano -I -c wat atnd.exe; zentano -I -c wat plain.txt");
                // Only plain.txt's lines appear from the two -I runs, with its copy numbered CCC2.
                Assert.Matches("^plain.txt -> CCC2-[0-9]+-[0-9]+.txt\nCCC2-[0-9]+-[0-9]+.txt: 1\n$", r.Out);
            }
        }

        [Fact]
        public void Timing()
        {
            using (Run r = Poems())
            {
                r.Sh("zentano -c --elapse stone p1.txt; zentano -c -@ stone p1.txt");
                // --elapse times the run up to the writing of fileName.txt and -@ times the whole
                // run, each in milliseconds or as One millisecond.
                Assert.Matches("^([0-9]+ milliseconds|One millisecond) elapsed before fileName.txt was written.\np1.txt: 2\n" +
                    "([0-9]+ milliseconds|One millisecond) elapsed from start to finish.\n", r.Out);
                r.Sh("zentano -c --tick stone p1.txt");
                Assert.Matches("^[0-9]+ ticks\np1.txt: 2\n[0-9]+ ticks\n$", r.Out);
            }
        }

        [Fact]
        public void HelpAndVersion()
        {
            using (Run r = new Run())
            {
                // --help, --version and -V exit 2 and write to standard error. With -q, --help and
                // -V exit 1 and write to standard output instead.
                Assert.Equal(2, r.Sh("zentano --help"));
                Assert.Contains("ZentaNo -c -f patterns.txt poems.txt\n", r.Err);
                Assert.Equal(1, r.Sh("zentano --help -q"));
                Assert.StartsWith("ZentaNo Version 1.01\n\nDIR FNL*.txt", r.Out);
                Assert.Equal(2, r.Sh("zentano --version"));
                Assert.Equal("ZentaNo Version 1.01\n\nZentaNo --help\n\n", r.Err);
                Assert.Equal(2, r.Sh("zentano -V"));
                Assert.Equal(1, r.Sh("zentano -V -q"));
                Assert.Equal("ZentaNo Version 1.01\n\nZentaNo --help\n\n", r.Out);
            }
        }
    }
}
