/*
 * Prints each line of standard input or of one file that selecting accepts for at least one
 * pattern, once per line, and returns true if any line was printed. The constructor compiles every
 * pattern into the compiled array. That array is first filled with the regex compiled from BELL,
 * so a slot whose pattern fails still holds a Regex rather than null. The reading overloads differ
 * only in source and encoding.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;

namespace ZentaNo
{
  /// <summary>
  /// Keeps a line when at least one pattern matches it, or, when inverted, when no pattern matches
  /// it.
  /// </summary>
  public class MultiPatternLine : Perusable
  {
    private int patternCount = 0;
    /// <summary>
    /// One Regex per pattern, in the order given; a failed slot holds bellCompiled.
    /// </summary>
    private Regex[] compiled;
    private Regex bellCompiled;
    private string [] pattern;

    public override bool reading()
    {
      bool status = false;
      string line = "";

      try {
        while ((line = Console.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            // Inverted, the whole set decides: a line no pattern matches is kept.
            if (selecting(compiled, compiled_, line)) {
              status = true;
              Console.WriteLine(line);
              // Stopping at the first accepting pattern keeps a line from printing once for each
              // pattern that accepts it.
              break;
            }
          }
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e79");
      }
      return status;
    }

//--------------------------------------------------------------------------
    public override bool reading(string fileName)
    {
      bool status = false;

      try {
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              status = true;
              Console.WriteLine(line);
              break;
            }
          }
        }
        sr.Close();
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e80");
      }
      return status;
    }

//--------------------------------------------------------------------------
    public override bool reading(string fileName, Encoding encoding)
    {
      bool status = false;

      try {
        StreamReader sr = new StreamReader(fileName, encoding);
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              status = true;
              Console.WriteLine(line);
              break;
            }
          }
        }
        sr.Close();
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e81");
      }
      return status;
    }

//--------------------------------------------------------------------------
    public MultiPatternLine(string[] pn, bool insensitive)
    {
      case_sensitive = !insensitive;
      compiling(BELL);
      bellCompiled = x;
      error = "";
      // An empty pn gives an empty compiled array, so the pattern loop never runs and nothing is
      // printed.
      patternCount = pn.Length;
      // Every slot starts as the same bellCompiled instance.
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new string[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch (ArgumentException ae) {
        Error.handler(ae.ToString());
        plus("ArgumentException e82");
      }

      int count = 0;
      // Compiling stops once MANY_TIMES patterns have failed, and slots not yet reached keep
      // bellCompiled. Each failing pattern goes to plus between slashes, such as /ab/ for ab.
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
      // When the failure limit was hit, patternCount is replaced by MANY_TIMES; reading iterates
      // compiled, not patternCount.
      if (count == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
