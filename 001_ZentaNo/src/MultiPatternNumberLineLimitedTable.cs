/*
 * Prints up to maximumLineCount lines that selecting accepts for any compiled pattern, and returns
 * true when at least one line was printed. Each line is preceded by its 1-based line number in the
 * source, right-aligned to column characters, and a separator. Line numbers count every line read,
 * accepted or not, so gaps show where lines were skipped. separating does the formatting with a
 * precomputed string of column spaces. The constructor compiles patterns as the other
 * multi-pattern classes do, stopping after MANY_TIMES failures.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;

namespace ZentaNo
{
  public class MultiPatternNumberLineLimitedTable : Perusable
  {
    private int column;
    private int maximumLineCount;

    private int patternCount = 0;
    private Regex[] compiled;
    private Regex bellCompiled;
    /// <summary>
    /// column spaces, built once in the constructor; separating takes a prefix of it for padding.
    /// </summary>
    private string wideSpace;
    private string [] pattern;

    private string separating(int lineNumber, string line)
    {
      string number = lineNumber.ToString();
      // Padding width: column minus the digit count; zero or less means no padding.
      int transition = column-number.Length;
      string line2;

      if (transition > 0) {
        line2 = wideSpace.Substring(0, transition) + number + separator + line;
      }
      else {
        int offset = -transition;
        line2 = number.Substring(offset) + separator + line;
      }
      return line2;
    }
//------------------------------------------------------------------------------
    public override bool reading()
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        int lineNumber = 1;
        // The limit counts printed lines; with a limit of zero or less, nothing is read.
        while (lineCount < maximumLineCount) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(separating(lineNumber, line));
              lineCount++;
              break;
            }
          }
          // Incremented for every line read, so the printed number is the line's position in the
          // source.
          lineNumber++;
        }
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e160");
      }
      return status;
    }
//------------------------------------------------------------------------------
    public override bool reading(string fileName)
    {
      bool status = false;
      int lineCount = 0;
      string line = "";

      try {
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        int lineNumber = 1;
        while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(separating(lineNumber, line));
              lineCount++;
              break;
            }
          }
          lineNumber++;
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e161");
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
        int lineNumber = 1;
        while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              Console.WriteLine(separating(lineNumber, line));
              lineCount++;
              break;
            }
          }
          lineNumber++;
        }
        sr.Close();
        if (lineCount > 0) {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e162");
      }
      return status;
    }

//--------------------------------------------------------------------------
    public MultiPatternNumberLineLimitedTable(string[] pn, int c, int m,
                                                         bool insensitive)
    {
      case_sensitive = !insensitive;
      compiling(BELL);
      bellCompiled = x;
      column = c;
      error = "";
      maximumLineCount = m;
      patternCount = pn.Length;
      wideSpace = "";
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new string[patternCount];

      // Builds wideSpace before any reading; it stays empty when column is zero or less.
      for (int nth=0;  nth<column;  nth++){
        wideSpace += " ";
      }
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch (ArgumentException ae) {
        Error.handler(ae.ToString());
        plus("ArgumentException e163");
      }

      int count = 0;
      // Once MANY_TIMES failures are reached, compiling stops and later slots keep bellCompiled.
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
