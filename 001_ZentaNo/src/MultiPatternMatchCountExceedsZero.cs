/*
 * Counts the lines of standard input or one file that selecting accepts for at least one compiled
 * pattern. It prints the source prefix followed by that count only when the count is above zero,
 * and returns true in that case. Sources with no accepted line print nothing and return false, the
 * reverse of MultiPatternMatchCountEqualsZero. The constructor compiles the patterns into an array
 * prefilled with the BELL regex and stops once MANY_TIMES patterns fail.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;

namespace ZentaNo
{
  public class MultiPatternMatchCountExceedsZero : Perusable
  {
    private int patternCount = 0;
    private Regex[] compiled;
    private Regex bellCompiled;
    private string [] pattern;

    public override bool reading()
    {
      bool status = false;
      // Standard input has no file name, so label is used as the prefix.
      string prefix = label + separator;
      string line = "";

      try {
        int count = 0;
        for (;;) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              // A line accepted by two patterns still adds 1, because the loop stops at the first.
              count++;
              break;
            }
          }
        }
        // Example: 4 accepted lines print the prefix followed by 4; zero accepted lines print
        // nothing.
        if (count > 0) {
          status = true;
          Console.WriteLine(prefix+count);
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e58");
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
        string prefix = fileName + separator;
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              count++;
              break;
            }
          }
        }
        // Nothing is printed until the file is fully read, so a read failure leaves no partial
        // output.
        sr.Close();
        if (count > 0) {
          status = true;
          Console.WriteLine(prefix+count);
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e59");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public override bool reading(string fileName, Encoding encoding)
    {
      bool status = false;

      try {
        int count = 0;
        StreamReader sr = new StreamReader(fileName, encoding);
        string prefix = fileName + separator;
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              count++;
              break;
            }
          }
        }
        sr.Close();
        if (count > 0) {
          status = true;
          Console.WriteLine(prefix+count);
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e60");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public MultiPatternMatchCountExceedsZero(string[] pn, bool insensitive)
    {
      case_sensitive = !insensitive;
      compiling(BELL);
      bellCompiled = x;

      error = "";
      patternCount = pn.Length;
      // All slots first share the BELL regex, so any slot that compiling skips or fails on still
      // holds a Regex.
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new string[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch (ArgumentException ae) {
        Error.handler(ae.ToString());
        plus("ArgumentException e61");
      }

      int count = 0;
      // Each failing pattern goes to plus between slashes, such as /ab/, and counts toward
      // MANY_TIMES.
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
