/*
 * Prints selected lines, up to a limit, in a fixed-width table in which each line is preceded by a
 * field of column screen cells holding the source name and the right-aligned line number, then the
 * separator. fixedWidthFontScreenColumn measures the name once per reading call into nameLength,
 * which separating uses for every printed line, so the measurement must come before the loop. The
 * constructor builds wideSpace, a run of column spaces from which padding is cut. As in the other
 * readers, inverted flips selection and the return value tells whether any line was printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions ;

namespace ZentaNo {

public class FileNumberLineLimitedTable : Perusable {
    // variables
    private int column ;
    private int maximumLineCount ;
    /// <summary>
    /// Screen width of the current name, set at the start of each reading call and read by
    /// separating.
    /// </summary>
    private int nameLength ;
    /// <summary>
    /// column spaces built by the constructor; padding is taken as a substring of it.
    /// </summary>
    private string wideSpace ;


    // functions
    private int fixedWidthFontScreenColumn( string name )
    {
        int each ;
        int count = 0 ;
        string s ;

        // Counts one cell for each character found in ASCII_KATAKANA and two for any other; e.g.
        // "ab" measures 2 and a name of two kanji measures 4.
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
            int breakPoint = divisor.Length - remainingField ;
            if (breakPoint < 0)
                breakPoint = 0 ;
            subject = divisor.Substring(breakPoint) + ln + separator + line ;
        } else {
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

        // Standard input is measured and printed under label.
        nameLength = fixedWidthFontScreenColumn( label ) ;

        try {
            int number = 1 ;
            while (quantity < maximumLineCount) {
                line = Console.ReadLine();
                if (line == null)
                    break ;

                m = x.Match(line) ;

                // キャレット記号と「line」で排他的論理和。
                if (inverted ^ m.Success) {
                    Console.WriteLine( separating(label, number, line) );
                    quantity++ ;
                }

                // Counts every line read, so the printed number is the line's position in the
                // input.
                number++ ;
            }
            if (0 < quantity)
                success = true ;
            else
                success = false ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e133") ;
        }

        return success ;
    }

    public override bool reading( string name )
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        // The file name doubles as the table label, so its width sets the padding.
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

                m = x.Match(line) ;
                if (inverted ^ m.Success) {
                    Console.WriteLine( separating(name, number, line) );
                    quantity++ ;
                }

                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e134") ;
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
            // Caller-chosen encoding; otherwise the same as the Encoding.Default overload.
            StreamReader file = new StreamReader( name, encoding ) ;

            // 行数
            int number = 1 ;

            string line = EMPTY ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;

                m = x.Match(line) ;
                if (inverted ^ m.Success) {
                    Console.WriteLine( separating(name, number, line) );
                    quantity++ ;
                }

                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e135") ;
        }

        return success  ;
    }

    public FileNumberLineLimitedTable(string re, int c, int m, bool insensitive)
    {
        // Assigned before compiling below, which reads it.
        case_sensitive = ! insensitive ;
        column = c ;
        maximumLineCount = m ;
        // Built as column copies of GAP; a column of zero or less gives an empty string.
        wideSpace = EMPTY ;
        for (int i = 0 ; i < column ; i++) {
            wideSpace += GAP ;
        }

        if (compiling(re)) {
            error = EMPTY ;
        } else {
            error = "compiling(re): /" + re + "/";
        }
    }
}
}
