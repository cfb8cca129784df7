/*
 * Prints up to a set number of lines selected by a regular expression, read from standard input or
 * from a file, each preceded by a label or the file name and the separator. The constructor stores
 * the limit and compiles the pattern through the base class, and setting must supply label,
 * separator and inversion before any reading call. Each reading overload returns true when at
 * least one line was printed. It returns false when no line was printed or when an IOException
 * stopped it; in that case a note is added to the error text.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions ;

namespace ZentaNo {

public class FileLineLimited : Perusable {
    // singularities
    private int maximumLineCount ;

    // functions
    public override bool reading()
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        string prefix = label + separator ;
        string line = EMPTY ;

        try {
            // The limit counts printed lines, not lines read, so a limit of zero or less reads
            // nothing and returns false.
            while (quantity < maximumLineCount) {
                line = Console.ReadLine();
                if (line == null)
                        break ;
                m = x.Match(line) ;

                // キャレットマイン（^）と「line」で排他的論理和。
                if (inverted ^ m.Success) {
                    // Reached for a matching line when inverted is false and for a non-matching
                    // line when it is true, e.g. inverted true and no match gives true ^ false =
                    // true.
                    Console.Write( prefix );
                    Console.WriteLine( line );
                    quantity++ ;
                }
            }
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e127") ;
        }

        return success ;
    }

    public override bool reading( string fileName )
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        string file_prefix = fileName + separator ;
        string line = EMPTY ;

        // A missing file throws FileNotFoundException, which is an IOException, so it lands in the
        // catch below and the method returns false.
        try {
            // 文字コードの再設定
            StreamReader file = new StreamReader( fileName, Encoding.Default ) ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;
                m = x.Match(line) ;

                // キャレットマイン（^）と「line」で排他的論理和。
                if (inverted ^ m.Success) {
                    Console.Write( file_prefix );
                    Console.WriteLine( line );
                    quantity++ ;
                }
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (System.IO.IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e128") ;
        }

        return success  ;
    }

    public override bool reading( string fileName, Encoding encoding )
    {
        // 早めの脱出のため、bailing out
        bool success = false ;

        // 探した個数
        int quantity = 0 ;

        string file_prefix = fileName + separator ;
        string line = EMPTY ;

        try {
            // Same loop as the one-argument overload, but the reader decodes with the caller's
            // encoding instead of Encoding.Default.
            StreamReader file = new StreamReader( fileName, encoding ) ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;
                m = x.Match(line) ;

                // キャレットマイン（^）と「line」で排他的論理和。
                if (inverted ^ m.Success) {
                    Console.Write( file_prefix );
                    Console.WriteLine( line );
                    quantity++ ;
                }
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (System.IO.IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e129") ;
        }

        return success  ;
    }

    public FileLineLimited(string re, int m, bool insensitive)
    {
        // finalities
        case_sensitive = ! insensitive ;
        maximumLineCount = m ;

        // compiling reads case_sensitive, which is assigned just above; on failure this branch
        // replaces whatever compiling appended, so error holds only the pattern text.
        if (compiling(re)) {
            error = EMPTY ;
        } else {
            error = "compiling(re): /" + re + "/";
        }
    }
}
}
