/*
 * Base class for the line readers. It holds the compiled pattern x, the last match m, the
 * inversion flag, the label and separator, an accumulating error text, and shared constants. A
 * caller constructs a reader, whose constructor sets case_sensitive and then calls compiling. The
 * caller then calls setting to supply label, separator and inversion, calls one reading overload,
 * and can read problems through pileOfErrorMessages. It also measures the share of control bytes
 * in a file's head, and writes a copy of a file with control bytes spelled in caret notation under
 * a name from TimeName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions ;

namespace ZentaNo {

public abstract class Perusable {
    // singularities
    protected const bool SERIAL_NUMBER = true ;


    // finalities
    protected const byte CARET              = (byte)'^';
    /// <summary>
    /// Control-byte share above which tooManyControlCharacters answers true.
    /// </summary>
    protected const double THRESHOLD        = 0.04;
    /// <summary>
    /// Screen cells for a character in ASCII_KATAKANA, also used as the substring length when
    /// measuring a name.
    /// </summary>
    protected const int ASCII_SIZE          = 1;
    /// <summary>
    /// Number of leading bytes that tooManyControlCharacters examines.
    /// </summary>
    protected const int BEGINNING           = 2048;
    protected const int GAP_SIZE            = 1;
    /// <summary>
    /// Screen cells for any character outside ASCII_KATAKANA.
    /// </summary>
    protected const int KANJI_SIZE          = 2;
    /// <summary>
    /// Most compile failures the multi-pattern constructor records before it stops trying patterns.
    /// </summary>
    protected const int MANY_TIMES          = 40;
    protected const int NO_DATA             = -1;

    protected const string ASCII            = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";
    protected const string BELL             = @"\a";
    protected const string CONTROL_CARET_CAPITALS = "CCC";
    protected const string DASH = "--";
    protected const string EMPTY            = "";
    protected const string FROM_TO          = " -> ";
    protected const string GAP = " ";
    protected const string I_O_EXCEPTION     = "IOException";
    protected const string KATAKANA         = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
    protected const string NO_ERROR         = "no error";
    protected const string PUNCTUATION      = " | ";
    protected const string STANDARD_INPUT   = "stdin";
    protected const string TEXT_FILE = ".txt";

    // variables
    protected bool case_sensitive ;
    protected bool inverted ;
    protected double rate ;
    /// <summary>
    /// Result of the last match, overwritten for every line tested.
    /// </summary>
    protected Match m ;
    protected Regex x ;
    /// <summary>
    /// Grown by plus, with PUNCTUATION before each entry.
    /// </summary>
    protected string error ;
    protected string label ;
    protected string re;
    protected string separator ;
    /// <summary>
    /// Characters measured as one screen cell: printable ASCII followed by half-width katakana.
    /// </summary>
    protected string ASCII_KATAKANA = ASCII + KATAKANA ;


    // abstracts
    public abstract bool reading() ;
    public abstract bool reading(string fileName) ;
    public abstract bool reading(string fileName, Encoding encoding );


    // functions
    protected bool compiling( string re )
    {
        // Reads case_sensitive, so subclasses set it first. On success the new Regex replaces x;
        // on ArgumentException, x keeps its previous value and the exception text is appended to
        // error.
        try {
            if (case_sensitive) {
                x = new Regex(re) ;
            } else {
                x = new Regex(re, RegexOptions.IgnoreCase) ;
            }
            return true ;

        } catch (ArgumentException e) {
            plus(e.ToString()) ;
            return false ;
        }
    }

    public bool tooManyControlCharacters(string fileName)
    {
        bool tooMany = false ;

        try {
            // ファイルを読み、先頭2048バイトだけ調べる。
            byte [] bytes = File.ReadAllBytes(fileName);

            // 制御記号の数を数えるカウンタを初期化する。
            int controlCount = 0 ;
            int normalCount = 0 ;

            int i, j;
            // Stops at BEGINNING bytes or at the end of a shorter file; e.g. a 100-byte file is
            // scanned whole.
            for (i = 0, j = bytes.Length ; i < BEGINNING && i < j ; i++) {
                switch (bytes[i]) {
                    // Bytes 0x00 to 0x06 and 0x0E to 0x1F count as control; 0x07 to 0x0D and every
                    // byte from 0x20 up count as normal.
                    case 0x00 : controlCount++ ; break ;
                    case 0x01 : controlCount++ ; break ;
                    case 0x02 : controlCount++ ; break ;
                    case 0x03 : controlCount++ ; break ;
                    case 0x04 : controlCount++ ; break ;
                    case 0x05 : controlCount++ ; break ;
                    case 0x06 : controlCount++ ; break ;
                    case 0x07 : normalCount++ ; break ; // BEL 0x07
                    case 0x08 : normalCount++ ; break ; // BS  0x08
                    case 0x09 : normalCount++ ; break ; // TAB 0x09
                    case 0x0A : normalCount++ ; break ; // LF  0x0A
                    case 0x0B : normalCount++ ; break ;
                    case 0x0C : normalCount++ ; break ;
                    case 0x0D : normalCount++ ; break ; // CR  0x0D
                    case 0x0E : controlCount++ ; break ;
                    case 0x0F : controlCount++ ; break ;
                    case 0x10 : controlCount++ ; break ;
                    case 0x11 : controlCount++ ; break ;
                    case 0x12 : controlCount++ ; break ;
                    case 0x13 : controlCount++ ; break ;
                    case 0x14 : controlCount++ ; break ;
                    case 0x15 : controlCount++ ; break ;
                    case 0x16 : controlCount++ ; break ;
                    case 0x17 : controlCount++ ; break ;
                    case 0x18 : controlCount++ ; break ;
                    case 0x19 : controlCount++ ; break ;
                    case 0x1A : controlCount++ ; break ;
                    case 0x1B : controlCount++ ; break ; // ESC 0x1B
                    case 0x1C : controlCount++ ; break ;
                    case 0x1D : controlCount++ ; break ;
                    case 0x1E : controlCount++ ; break ;
                    case 0x1F : controlCount++ ; break ;
                    default   : normalCount++ ; break ;
                }
            }
            // Divides in double, so an empty file gives 0/0 = NaN, which is not above THRESHOLD
            // and answers false. E.g. 100 control bytes in 2048 give about 0.049 and true, while
            // 81 give about 0.0396 and false.
            double cc = controlCount ;
            double nc = controlCount + normalCount ;
            rate = cc / nc ;
            if (rate > THRESHOLD)
                tooMany = true ;
        } catch (IOException e) {
            // On failure rate keeps its value from any earlier call.
            plus("IOException e46") ;
            Error.handler(e.ToString()) ;
        }

        return tooMany ;
    }

    public double controlCharacterRate()
    {
        // Value from the last successful tooManyControlCharacters call, zero before any.
        return rate ;
    }

    /// <summary>
    /// Whether pattern c of the set compiled selects the line. Inverted, the set is inverted as a
    /// whole: the line is selected, at the first pattern, only when no pattern matches it.
    /// </summary>
    protected bool selecting( Regex [] compiled, Regex c, string line )
    {
        if (! inverted) {
            m = c.Match(line) ;
            return m.Success ;
        }
        // Reference comparison: when inverted, only the Regex object at index 0 can select a line.
        if (c != compiled[0]) {
            return false ;
        }
        foreach (Regex p in compiled) {
            m = p.Match(line) ;
            if (m.Success) {
                return false ;
            }
        }
        return true ;
    }

    /// <summary>
    /// Puts a hit back into a ring that the block it closed has just emptied, so the hit shows in
    /// its own block; a ring that already holds it is left alone.
    /// </summary>
    protected void keepingHit( Queue<string> ring, string line )
    {
        // Contains compares string values, so an equal line anywhere in the ring counts as
        // present; otherwise the oldest entry is dropped to keep the length.
        if (! ring.Contains(line)) {
            ring.Dequeue() ;
            ring.Enqueue(line) ;
        }
    }

    public string pileOfErrorMessages()
    {
        // An empty error is replaced by NO_ERROR in the field itself, so later plus calls append
        // after that text.
        if (error.Length == 0) {
            error = NO_ERROR ;
        }
        return error ;
    }

    public string plus( string again )
    {
        // PUNCTUATION comes first, so text built from an empty error starts with it.
        error += PUNCTUATION ;
        error += again ;
        return error ;
    }

    public string replaceControlCharactersWithCaretCapitals(string fileName)
    {
        string result ;

        try {
            // Reads the whole file; unlike the rate check there is no size limit.
            byte [] inputBytes = File.ReadAllBytes(fileName);

            int i = 0 ;
            int inputByteCount = inputBytes.Length ;
            // Each byte grows to at most two, so the buffer cannot overflow.
            byte [] outputBytes = new byte[2 * inputByteCount] ;

            // A byte below 0x20 other than TAB, LF and CR becomes CARET followed by the byte plus
            // 0x40, e.g. 0x01 gives ^A and 0x1B gives ^[. 0x7F and 0xFD to 0xFF get their own
            // digit after the caret, and all other bytes are copied as they are.
            foreach (byte b in inputBytes) {
                // XYZは文字
                // ^XYZは制御記号
                switch (b) {
                    case 0x00 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x40 ; break ; // XXX^@
                    case 0x01 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x41 ; break ; // XXX^A
                    case 0x02 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x42 ; break ; // XXX^B
                    case 0x03 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x43 ; break ; // XXX^C
                    case 0x04 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x44 ; break ; // XXX^D
                    case 0x05 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x45 ; break ; // XXX^E
                    case 0x06 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x46 ; break ; // XXX^F
                    case 0x07 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x47 ; break ; // XXX^G
                    case 0x08 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x48 ; break ; // XXX^H
                    case 0x09 : outputBytes[i++] = b;      break ; // XXXTAB
                    case 0x0A : outputBytes[i++] = b;      break ; // XXXLF
                    case 0x0B : outputBytes[i++] = CARET ; outputBytes[i++] = 0x4B ; break ; // XXX^K
                    case 0x0C : outputBytes[i++] = CARET ; outputBytes[i++] = 0x4C ; break ; // XXX^L
                    case 0x0D : outputBytes[i++] = b;      break ; // XXXCR
                    case 0x0E : outputBytes[i++] = CARET ; outputBytes[i++] = 0x4E ; break ; // XXX^N
                    case 0x0F : outputBytes[i++] = CARET ; outputBytes[i++] = 0x4F ; break ; // XXX^O
                    case 0x10 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x50 ; break ; // XXX^P
                    case 0x11 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x51 ; break ; // XXX^Q
                    case 0x12 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x52 ; break ; // XXX^R
                    case 0x13 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x53 ; break ; // XXX^S
                    case 0x14 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x54 ; break ; // XXX^T
                    case 0x15 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x55 ; break ; // XXX^U
                    case 0x16 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x56 ; break ; // XXX^V
                    case 0x17 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x57 ; break ; // XXX^W
                    case 0x18 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x58 ; break ; // XXX^X
                    case 0x19 : outputBytes[i++] = CARET ; outputBytes[i++] = 0x59 ; break ; // XXX^Y
                    case 0x1A : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5A ; break ; // XXX^Z
                    case 0x1B : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5B ; break ; // XXX^[
                    case 0x1C : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5C ; break ; // XXX^\

                    case 0x1D : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5D ; break ; // XXX^]
                    case 0x1E : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5E ; break ; // XXX^^
                    case 0x1F : outputBytes[i++] = CARET ; outputBytes[i++] = 0x5F ; break ; // XXX^_
                    case 0x7F : outputBytes[i++] = CARET ; outputBytes[i++] = 0x37 ; break ; // XXX^7
                    case 0xFD : outputBytes[i++] = CARET ; outputBytes[i++] = 0x33 ; break ; // XXX^3
                    case 0xFE : outputBytes[i++] = CARET ; outputBytes[i++] = 0x32 ; break ; // XXX^2

                    case 0xFF : outputBytes[i++] = CARET ; outputBytes[i++] = 0x31 ; break ; // XXX^1
                    default   : outputBytes[i++] = b ;
                        break ;
                }
            }
            // Only the bytes filled are written.
            Array.Resize(ref outputBytes, i) ;

            // write outputBytes

            // convert TimeName to string
            TimeName timing = new TimeName(CONTROL_CARET_CAPITALS, TEXT_FILE) ;
            // Advances the stored serial number, so each call yields a new name built from
            // CONTROL_CARET_CAPITALS, the serial, the minute, the second and TEXT_FILE.
            string outputFile = timing.temporaryName(SERIAL_NUMBER) ;

            // write file
            File.WriteAllBytes(outputFile, outputBytes);

            // Reports the source and output names on standard output.
            Console.WriteLine( fileName + FROM_TO + outputFile) ;
            result = outputFile ;

        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e47") ;
            // On failure the text I_O_EXCEPTION is returned in place of a file name.
            result = I_O_EXCEPTION ;
        }

        return result ;
    }

    public void setting( string l, string s, bool i )
    {
        // Must run before reading: the readers use label, separator and inverted, and no other
        // method shown here assigns them.
        label = l ;
        separator = s ;
        inverted = i ;
    }
}
}
