/*
 * Prints up to a set number of selected lines from standard input or a file, each as the label or
 * file name, the separator, the 1-based line number, the separator again, and the line. number
 * counts every line read, selected or not, so it is the line's position in its source, while
 * quantity counts only printed lines and stops the loop at maximumLineCount. The three reading
 * overloads differ only in the source: standard input under label, a file in Encoding.Default, or
 * a file in a given encoding. Each returns true only if something was printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions ;

namespace ZentaNo {

public class FileNumberLineLimited : Perusable {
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
            // Starts at 1 on every call, so numbering restarts for each source.
            int number = 1 ;
            while (quantity < maximumLineCount) {
                line = Console.ReadLine();
                if (line == null)
                    break ;
                m = x.Match(line) ;

                // キャレットマイン（^）と「line」で排他的論理和。
                if (inverted ^ m.Success) {
                    Console.Write( prefix );
                    Console.Write( number );
                    Console.Write( separator ) ;
                    Console.WriteLine( line );
                    quantity++ ;
                }
                // Incremented outside the if, so skipped lines still advance the number.
                number++ ;
            }
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e130") ;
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

        // A missing file raises FileNotFoundException, a subclass of IOException, so control goes
        // to the catch and false is returned.
        try {
            // 文字コードの再設定
            StreamReader file = new StreamReader( fileName, Encoding.Default ) ;

            int number = 1 ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;
                m = x.Match(line) ;

                // キャレット記号と line の排他的論理和。
                if (inverted ^ m.Success) {
                    Console.Write( file_prefix );
                    Console.Write( number );
                    Console.Write( separator ) ;
                    Console.WriteLine( line );
                    quantity++ ;
                }
                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e131") ;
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
            // Uses the caller's encoding; everything else matches the Encoding.Default overload.
            StreamReader file = new StreamReader( fileName, encoding ) ;

            int number = 1 ;

            while (quantity < maximumLineCount) {
                line = file.ReadLine();
                if (line == null)
                    break ;
                m = x.Match(line) ;

                // キャレット記号と line の排他的論理和。
                if (inverted ^ m.Success) {
                    Console.Write( file_prefix );
                    Console.Write( number );
                    Console.Write( separator ) ;
                    Console.WriteLine( line );
                    quantity++ ;
                }
                number++ ;
            }
            file.Close();
            if (0 < quantity)
                success = true ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e132") ;
        }

        return success  ;
    }

    public FileNumberLineLimited(string re, int m, bool insensitive)
    {
        // finalities
        case_sensitive = ! insensitive ;
        maximumLineCount = m ;

        // compiling reads case_sensitive, so it has to be assigned before this call; a failed
        // compile leaves error holding the pattern.
        if (compiling(re)) {
            error = EMPTY ;
        } else {
            error = "compiling(re): /" + re + "/";
        }
    }
}
}
