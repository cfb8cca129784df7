/*
 * Prints the name of a source (label for standard input, otherwise the file name) only when
 * selecting accepts none of its lines for any compiled pattern. The return value is the reverse of
 * the output: true when some line was accepted, false when the name was printed or reading failed.
 * Each source is read to the end and each line counts at most once. The constructor builds the
 * pattern array the same way as the other multi-pattern classes, with BELL-compiled slots for
 * failures.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;

namespace ZentaNo
{
  public class MultiPatternMatchCountEqualsZero : Perusable
  {
    private int patternCount = 0;
    private Regex[] compiled;
    private Regex bellCompiled;
    private string [] pattern;

    public override bool reading()
    {
      bool status = false;
      // No separator is added; the name is printed on its own.
      string stem = label;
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
              // Only whether count is zero matters, and the break also keeps each line to a single
              // count.
              count++;
              break;
            }
          }
        }
        if (count == 0) {
          Console.WriteLine(stem);
        }
        else {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e65");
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
        string line = "";
        while ((line = sr.ReadLine()) != null) {
          foreach (Regex compiled_ in compiled) {
            if (selecting(compiled, compiled_, line)) {
              count++;
              break;
            }
          }
        }
        // The decision comes after the whole file is read; an exception before this point prints
        // nothing and returns false.
        sr.Close();
        // For example, a file in which selecting accepts no line prints just its name.
        if (count == 0) {
          Console.WriteLine(fileName);
        }
        else {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e66");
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
        if (count == 0) {
          Console.WriteLine(fileName);
        }
        else {
          status = true;
        }
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e67");
      }
      return status;
    }
//--------------------------------------------------------------------------
    public MultiPatternMatchCountEqualsZero(string[] pn, bool insensitive)
    {
      case_sensitive = !insensitive;
      compiling(BELL);
      bellCompiled = x;

      error = "";
      patternCount = pn.Length;
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new string[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch (ArgumentException ae) {
        Error.handler(ae.ToString());
        plus("ArgumentException e68");
      }

      int count = 0;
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
      // Once MANY_TIMES patterns fail, patternCount is set to that limit; the read loops use the
      // compiled array instead.
      if (count == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
