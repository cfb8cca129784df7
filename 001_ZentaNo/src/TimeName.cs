/*
 * Builds file names from a base, a persistent serial number, the current minute and second, and an
 * extension, e.g. "CCC5-12-34.txt". The serial number lives in serial.txt in the current directory
 * and is shared through the Singleton counter. The constructor loads it, setSerialNumber
 * increments and rewrites it, and zeroSerialNumber resets it to 0. temporaryName stamps the time
 * and, when asked, advances the serial before composing the name.
 */
using System ;
using System.IO ;
using System.Text ;

namespace ZentaNo {

class TimeName {
    // finalities
    const string HYPHEN = "-";
    const string SERIAL_TEXT = "serial.txt" ;
    const int NOT_CONVERTED = -1 ;

    // variables
    private Singleton singleton ;
    private string basis ;
    private string extension ;
    private string error ;
    /// <summary>
    /// basis plus the serial and a hyphen once a serial is set, otherwise just basis.
    /// </summary>
    private string name ;
    private string timeName ;
    private int minute ;
    private int second ;

    // 文字列をIntにする。
    // 出来なかったときは NOT_CONVERTED。
    private int sequence_to_integer(string s)
    {
        // Returned when s is not a number; readSerialNumber stores this value in the counter as it
        // is.
        int result = NOT_CONVERTED ;

        try {
            result = Convert.ToInt32(s) ;
        } catch (FormatException e) {
            Error.handler(e.ToString());
            error = "FormatException e49";
        }

        return result ;
    }


    public TimeName(string b, string e)
    {
        basis = b ;
        extension = e ;
        name = basis ;

        singleton = Singleton.get_instance();
        readSerialNumber() ;
    }

    public string getTimeName()
    {
        return timeName ;
    }

    public void readSerialNumber() {
        try {
            StreamReader sr = new StreamReader(SERIAL_TEXT , Encoding.Default);
            string line = sr.ReadLine();  // read one line
            sr.Close();

            // 読めなかったとき。
            if (line == null) {
                // An empty file is rewritten holding 0, and name becomes basis plus "0-".
                zeroSerialNumber() ;
                return ;
            }
            int number = sequence_to_integer( line ) ;
            singleton.setTo(number) ;

        } catch (IOException e){
            Error.handler(e.ToString());
            // A missing file arrives here as FileNotFoundException and is replaced by one holding
            // 0.
            zeroSerialNumber() ;
        }
    }

    // XYZABC.txt
    // XYZABC-12-34.txt
    public bool setSerialNumber() {
        bool success = true ;

        // Incremented before writing, so the file holds the number just used; e.g. 4 read at
        // construction gives 5.
        int number = singleton.increment() ;

        try {
            // formality
            StreamWriter sw = File.CreateText(SERIAL_TEXT) ;

            sw.WriteLine(number) ;
            sw.Close() ;

            StringBuilder sb = new StringBuilder();
            sb.Append(basis);
            sb.Append(number);
            sb.Append(HYPHEN);

            // StringBuilder型 から String型へ型変換。
            name = sb.ToString() ;

        } catch (IOException e){
            success = false ;

            Error.handler(e.ToString());
            error = "IOException e51";
        }

        return success ;
    }

    public string messages()
    {
        return error ;
    }

    public string temporaryName( bool serial ) {
        DateTime dt = DateTime.Now ;
        minute = dt.Minute ;
        second = dt.Second ;

        if (serial) {
            setSerialNumber() ;
        }

        StringBuilder sb = new StringBuilder() ;
        sb.Append(name) ;
        sb.Append(minute) ;
        sb.Append(HYPHEN) ;
        sb.Append(second) ;
        sb.Append(extension) ;

        string str = sb.ToString() ;

        // Compares with this object's previous name; when the same minute and second give the same
        // text, the serial is advanced once more and the name rebuilt.
        if (str.CompareTo(timeName) == 0) {
            setSerialNumber();

            StringBuilder put = new StringBuilder() ;
            put.Append(name) ;
            put.Append(minute) ;
            put.Append(HYPHEN) ;
            put.Append(second) ;
            put.Append(extension) ;
            str = put.ToString() ;
        }

        timeName = str ;

        return timeName ;
    }

    public bool zeroSerialNumber() {
        bool success = true ;

        int number = 0 ;

        try {
            // formality
            StreamWriter sw = File.CreateText(SERIAL_TEXT) ;

            sw.WriteLine(number) ;
            sw.Close() ;

            // StringBuilder型
            StringBuilder sb = new StringBuilder();
            sb.Append(basis);
            sb.Append(number);
            sb.Append(HYPHEN);

            // String型
            name = sb.ToString() ;

        } catch (IOException e){
            success = false ;

            Error.handler(e.ToString());
            error = "IOException e52";
        }

        return success ;
    }
}
}
