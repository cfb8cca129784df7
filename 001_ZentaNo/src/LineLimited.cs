/*
 * Prints selected lines from standard input or a file without any prefix, stopping after
 * maximumLineCount of them, and returns true when at least one was printed. A line is selected
 * when the match result XOR inverted is true. Reading stops as soon as the limit is reached, so
 * later lines are never read. A limit of zero or less prints nothing and returns false without
 * reading.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

namespace ZentaNo
{
  public class LineLimited : Perusable
  {
    /// <summary>
    /// Upper bound on printed lines, not on lines read; set once by the constructor.
    /// </summary>
    private int maximumLineCount;

    public override bool reading()
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        // Example with a limit of 2 and input a, b, c, d, where a, c and d are selected: a and c
        // are printed and d is never read.
        while (lineCount < maximumLineCount) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          m = x.Match(line);
          if (inverted^m.Success) {
            Console.WriteLine(line);
            lineCount++;
          }
        }
        // status reflects printed lines only, so an empty file or one with no selected line gives
        // false.
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e115");
      }
      return status;
    }

    public override bool reading(string fileName)
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          m = x.Match(line);
          if (inverted^m.Success) {
            Console.WriteLine(line);
            lineCount++;
          }
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e116");
      }
      return status;
    }

    public override bool reading(string fileName, Encoding encoding)
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        StreamReader sr = new StreamReader(fileName, encoding);
        while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          m = x.Match(line);
          if (inverted^m.Success) {
            Console.WriteLine(line);
            lineCount++;
          }
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e117");
      }
      return status;
    }

    public LineLimited(string re, int m, bool insensitive)
    {
      case_sensitive = !insensitive;
      maximumLineCount = m;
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
