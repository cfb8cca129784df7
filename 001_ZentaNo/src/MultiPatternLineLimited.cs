/*
 * Prints, without a prefix, up to maximumLineCount lines from standard input or one file that
 * selecting accepts for at least one compiled pattern, and returns true when any line was printed.
 * The constructor compiles the patterns into an array prefilled with the BELL regex and stops
 * after MANY_TIMES failures. Each reading overload stops reading as soon as the limit is reached,
 * so the rest of the source is left unread.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;

namespace ZentaNo
{
  public class MultiPatternLineLimited : Perusable
  {
    private int patternCount = 0;
    private Regex[] compiled;
    private Regex bellCompiled;
    private string [] pattern;
    /// <summary>
    /// Limit on printed lines; with zero or less, nothing is read or printed.
    /// </summary>
    private int maximumLineCount;

    public override bool reading()
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        // Example: with a limit of 1 and patterns p and q, the first line accepted for either
        // pattern is printed and reading stops there.
        while (lineCount < maximumLineCount) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          foreach (Regex compiled_ in compiled) {
            // Inverted, lines that no pattern matches are kept instead.
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(line);
              lineCount++;
              // Leaving the pattern loop here prints and counts a line at most once, however many
              // patterns accept it.
              break;
            }
          }
        }
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e136");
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
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(line);
              lineCount++;
              break;
            }
          }
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e137");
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
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(line);
              lineCount++;
              break;
            }
          }
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e138");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public MultiPatternLineLimited(string[] pn, int m, bool insensitive)
    {
      case_sensitive = !insensitive;
      compiling(BELL);
      bellCompiled = x;

      error = "";
      maximumLineCount = m;
      patternCount = pn.Length;
      // Slots start as bellCompiled, so a pattern that fails, or is never compiled after the
      // failure limit, still leaves a Regex in place.
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new string[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch (ArgumentException ae) {
        Error.handler(ae.ToString());
        plus("ArgumentException e139");
      }

      int count = 0;
      // Each failure passes the pattern between slashes to plus and counts toward MANY_TIMES; the
      // loop ends when that count is reached.
      for (int nth = 0;  nth<patternCount && count<MANY_TIMES;  nth++){
        if (compiling(pattern[nth])) {
          compiled[nth] = x;
        }
        else {
          compiled[nth] = bellCompiled;
          plus("/"+pattern[nth]+"/");
          count++;
        }
      }
      if (count == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
