/*
 * Prints lines that any of several regular expressions selects, up to a limit, in a fixed-width
 * table of name and right-aligned line number. The constructor compiles each pattern into
 * compiled, fills failed or unattempted slots with a regex for BELL, and records each failing
 * pattern in the error text. The reading overloads test each line against the set through
 * selecting and print a line at most once. When inverted, a line is printed only when no pattern
 * matches it.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions ;
using System.Linq;

namespace ZentaNo {

public class MultiPatternFileNumberLineLimitedTable : Perusable {
    // variables
    private int column ;
    private int maximumLineCount ;
    private int nameLength ;
    private int patternCount ;
    /// <summary>
    /// Regex for BELL, the filler for any slot without a usable pattern.
    /// </summary>
    private Regex bellCompiled ;
    private Regex[] compiled ;
    private string wideSpace ;
    private string[] pattern ;


    // functions
    private int fixedWidthFontScreenColumn( string name )
    {
        int each ;
        int count = 0 ;
        string s ;

        // One cell for each character in ASCII_KATAKANA and two for any other, e.g. "ab" gives 2.
        for (int i = 0 ; i < name.Length ; i++) {
            s = name.Substring(i, ASCII_SIZE);
            each = ASCII_KATAKANA.IndexOf(s);
            if (0 <= each) {
                count += ASCII_SIZE ;
            } else {
                count += KANJI_SIZE ;
            }
        }

        return count ;
    }

    private string separating( string name, int lineNumber, string line )
    {
        string ln = lineNumber.ToString();
        int length = ln.Length ;
        // 例：2行目
        // .12345678
        //        2
        // ↑↑行数の文字数length

        // .12345678
        // .______12
        // ↑    ↑↑行数を表示
        // ↑ラベルを表示

        // (column - length - nameLength)
        // 8          - 1      - 6
        // ↑
        // つまり、空白6文字を出力。

        int remainingField =   (column - length)  ;
        // 8         - 1
        // 許可された行数のフィールドの8から数字の桁数1

        int restField = (column - length - nameLength)     ;
        // 1                                      8 - 1 - 6

        int wholeField = nameLength + GAP_SIZE + length ;

        string subject ;
        if (wholeField < column) {
            // ''+11+12
            //  ↑↑
            //  nameLength + 1 + length
            //   2           1     2
            // backupName.Substring(nameLength, restField)
            // ０~(7-6)
            // backupName.Substring(2, 1)
            // 「２」から１つ分。
            subject = name + wideSpace.Substring(nameLength, restField) + ln + separator + line ;
        } else if (length < column) {
            // 茶色いウサギ|123456789
            // 8-18               +5
            string divisor = name + GAP ;
            // Counted in characters of divisor and clamped to 0 below when divisor is shorter than
            // remainingField.
            int breakPoint = divisor.Length - remainingField ;
            if (breakPoint < 0)
                breakPoint = 0 ;
            subject = divisor.Substring(breakPoint) + ln + separator + line ;
        } else {
            // length is at least column here, so breakPoint is never negative.
            int breakPoint = length - column ;
            subject = ln.Substring(breakPoint) + separator + line ;
        }

        return subject ;
    }

    public override bool reading()
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        string line = EMPTY ;

        nameLength  = fixedWidthFontScreenColumn( label )  ;

        try {
            int number = 1 ;
            while (quantity < maximumLineCount) {
                line = Console.ReadLine();
                if (line == null)
                    break ;

                // When not inverted, break stops after the first pattern that selects the line;
                // when inverted, only compiled[0] can select it. Either way, a line matching
                // several patterns is printed and counted once.
                foreach (Regex each in compiled) {
                    if (selecting(compiled, each, line)) {
                        Console.WriteLine( separating(label, number, line) );
                        quantity++ ;
                        break ;
                    }
                }
                // Advances for every line read, selected or not.
                number++ ;
            }
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e111") ;
        }

        return success ;
    }

    public override bool reading( string name )
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        nameLength = fixedWidthFontScreenColumn( name ) ;

        try {
            // 文字コードの再設定
            StreamReader file = new StreamReader( name, Encoding.Default ) ;

            // 行数
            int number = 1 ;

            string line = EMPTY ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;

                foreach (Regex each in compiled) {
                    if (selecting(compiled, each, line)) {
                        Console.WriteLine( separating( name, number, line) );

                        quantity++ ;
                        break ;
                    }
                }
                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e112") ;
        }

        return success  ;
    }

    public override bool reading( string name, Encoding encoding )
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        nameLength = fixedWidthFontScreenColumn( name ) ;

        try {
            // Caller's encoding; otherwise the same as the Encoding.Default overload.
            StreamReader file = new StreamReader( name, encoding ) ;

            // 行数
            int number = 1 ;

            string line = EMPTY ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;

                foreach (Regex each in compiled) {
                    if (selecting(compiled, each, line)) {
                        Console.WriteLine( separating( name, number, line) );

                        quantity++ ;
                        break ;
                    }
                }
                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e113") ;
        }

        return success  ;
    }

    public MultiPatternFileNumberLineLimitedTable(string[] pn, int c, int m, bool insensitive)
    {
        case_sensitive = ! insensitive ;
        // Compiled before any pattern so that bellCompiled exists as the filler; compiling leaves
        // its result in x and reads case_sensitive, which was set just before.
        compiling(BELL);
        bellCompiled = x ;

        column = c ;
        // Reset here, so messages from failing patterns below accumulate from an empty string.
        error = EMPTY ;
        maximumLineCount = m ;
        patternCount = pn.Length ;
        wideSpace = EMPTY ;

        // Every slot starts as the same bellCompiled object.
        compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray() ;
        pattern = new string[patternCount] ;

        for (int i = 0 ; i < column ; i++) {
            wideSpace += GAP ;
        }

        try {
            // pattern has exactly pn.Length slots, so the whole array is copied.
            Array.Copy(pn, 0, pattern, 0, patternCount) ;
        } catch (ArgumentException e) {
            Error.handler(e.ToString()) ;
            plus("ArgumentException e114") ;
        }

        int count = 0 ;
        // Once MANY_TIMES patterns fail, the remaining entries keep the BELL regex.
        for (int i = 0 ; i < patternCount && count < MANY_TIMES ; i++) {
            // On success the new regex is in x and is stored in the slot at once, before the next
            // compiling call replaces x.
            if (compiling(pattern[i])) {
                compiled[i] = x ;
            } else {
                compiled[i] = bellCompiled ;
                plus("/" + pattern[i] + "/");
                count++ ;
            }
        }

        // True only when the loop stopped on failures; e.g. 50 patterns with the 40th failure at
        // index 44 leave slots 45 to 49 as bellCompiled and patternCount 40.
        if (count == MANY_TIMES)
            patternCount = MANY_TIMES ;
    }
}
}
