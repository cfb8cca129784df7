/*
 * Counts the selected lines of standard input or of one file, prints the count after a source-name
 * prefix, and returns true when the count is above zero. A line is selected when the match result
 * XOR inverted is true. The count is printed even when it is zero, so every source read to the end
 * produces exactly one output line.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

namespace ZentaNo
{
  public class MatchCount : Perusable
  {
    public override bool reading()
    {
      bool status = false;
      string prefix = label + separator;
      string line = "";
      int count;

      try {
        count = 0;
        for (;;) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          m = x.Match(line);
          if (inverted^m.Success) {
            count++;
          }
        }
        // Example: three selected lines from standard input print label, separator, then 3.
        Console.WriteLine(prefix+count);
        if (count > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e33");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public override bool reading(string fileName)
    {
      bool status = false;

      try {
        int count = 0;
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        // The prefix is built only after the reader opens, and the count is printed only after the
        // whole file is read, so a file that fails to open or read prints nothing.
        string prefix = fileName + separator;
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          m = x.Match(line);
          if (inverted^m.Success) {
            count++;
          }
        }
        sr.Close();
        Console.WriteLine(prefix+count);
        if (count > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e34");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public override bool reading(string fileName, Encoding encoding)
    {
      // Same as the file overload above, except that the caller chooses the encoding.
      bool status = false;

      try {
        int count = 0;
        StreamReader sr = new StreamReader(fileName, encoding);
        string prefix = fileName + separator;
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          m = x.Match(line);
          if (inverted^m.Success) {
            count++;
          }
        }
        sr.Close();
        Console.WriteLine(prefix+count);
        if (count > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e35");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public MatchCount(string re, bool insensitive)
    {
      // error stays empty only when the pattern compiled; otherwise it names the pattern between
      // slashes.
      case_sensitive = !insensitive;
      if (compiling(re)) {
        error = "";
        return;
      }
      else {
        error = "compiling(re): /"+re+"/";
      }
    }
  }
}
