/*
 * Prints every selected line of standard input or of one file, each after a source name and
 * separator, and returns true if any line was selected. A line is selected when the match result
 * XOR inverted is true, so inverting keeps the lines that do not match. The three reading
 * overloads share one loop and differ only in source and encoding. The constructor compiles the
 * pattern once and leaves error empty on success.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

namespace ZentaNo
{
  public class FileLine : Perusable
  {
    public override bool reading()
    {
      bool status = false;
      // Standard input has no file name, so label goes in front of each line.
      string prefix = label + separator;
      string line = "";

      try {
        for (;;) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          m = x.Match(line);
          if (inverted^m.Success) {
            status = true;
            Console.Write(prefix);
            Console.WriteLine(line);
          }
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e83");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public override bool reading(string fileName)
    {
      bool status = false;
      string prefix = fileName + separator;
      string line = "";

      try {
        // Encoding.Default is used when no encoding is passed; a missing file raises
        // FileNotFoundException, which is an IOException and is caught below.
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        while ((line = sr.ReadLine()) != null) {
          m = x.Match(line);
          if (inverted^m.Success) {
            status = true;
            Console.Write(prefix);
            Console.WriteLine(line);
          }
        }
        sr.Close();
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e84");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public override bool reading(string fileName, Encoding encoding)
    {
      bool status = false;
      string prefix = fileName + separator;
      string line = "";

      try {
        StreamReader sr = new StreamReader(fileName, encoding);
        while ((line = sr.ReadLine()) != null) {
          m = x.Match(line);
          if (inverted^m.Success) {
            status = true;
            Console.Write(prefix);
            Console.WriteLine(line);
          }
        }
        sr.Close();
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e85");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public FileLine(string re, bool insensitive)
    {
      case_sensitive = !insensitive;
      if (compiling(re)) {
        error = "";
        return;
      }
      else {
        // For example, if re is ab and compiling fails, error becomes compiling(re): /ab/.
        error = "compiling(re): /"+re+"/";
      }
    }
  }
}
