/*
 * Prints selected lines with their line numbers and stops after maximumLineCount of them; a line
 * is selected by any of several regexes. Line numbers start at 1 and advance on every line read,
 * selected or not, so they stay true positions in the source. Each output line is the number, then
 * separator, then the line. Reading returns true when at least one line was printed. The three
 * overloads read standard input, a file in the default encoding, or a file in a given encoding,
 * and all use the compiled array built by the constructor.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
  public class MultiPatternNumberLineLimited : Perusable {
    /// <summary>
    /// Upper limit on printed lines. Zero or less stops the loop before any line is read, so
    /// nothing is printed and the result is false.
    /// </summary>
    Int32   maximumLineCount;
    Int32   patternCount;

    Regex   bellCompiled;
    Regex[] compiled;

    String[] pattern;


    public override Boolean reading() {
      Boolean result = false;
      Int32   found  = 0;
      String  line   = EMPTY;
      try {
        Int32 lineNumber = 1;
        while(found < maximumLineCount) {
          line = Console.ReadLine();
          if(line == null) {
            break;
          }
          // A line counts once even when several patterns match it, because the first hit breaks
          // the loop. When inverted is set, a line is selected only when no pattern matches it.
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              Console.Write(lineNumber);
              Console.Write(separator);
              Console.WriteLine(line);
              found++;
              break;
            }
          }
          lineNumber++;
        }
        if(found > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e156");
      }
      return result;
    }


    public override Boolean reading(String fileName) {
      Boolean result = false;
      Int32   found  = 0;
      String  line   = EMPTY;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, Encoding.Default);
        Int32 lineNumber = 1;
        while(found < maximumLineCount) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              Console.Write(lineNumber);
              Console.Write(separator);
              Console.WriteLine(line);
              found++;
              break;
            }
          }
          lineNumber++;
        }
        file.Close();
        if(found > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        // An IOException ends the scan. Lines printed before it stay printed, and the result stays
        // false, because result is set only after the loop.
        Error.handler(E.ToString());
        plus("IOException e157");
      }
      return result;
    }


    public override Boolean reading(String fileName, Encoding encoding) {
      Boolean result = false;
      Int32   found  = 0;
      String  line   = EMPTY;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, encoding);
        Int32 lineNumber = 1;
        while(found < maximumLineCount) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              Console.Write(lineNumber);
              Console.Write(separator);
              Console.WriteLine(line);
              found++;
              break;
            }
          }
          lineNumber++;
        }
        file.Close();
        if(found > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e158");
      }
      return result;
    }


    /// <summary>
    /// A pattern that fails to compile is replaced by the compiled BELL pattern, so the array holds
    /// no nulls. Compiling stops after 40 failures, and any later slots keep BELL.
    /// </summary>
    public MultiPatternNumberLineLimited(String[] pn, Int32 m, Boolean insensitive) {
      case_sensitive = ! insensitive;
      compiling(BELL);
      bellCompiled = x;
      error = EMPTY;
      maximumLineCount = m;
      patternCount = pn.Length;
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new String[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch(ArgumentException E) {
        Error.handler(E.ToString());
        plus("ArgumentException e159");
      }
      Int32   errors = 0;
      for(Int32 j = 0; j < patternCount && errors < MANY_TIMES; j++) {
        if(compiling(pattern[j])) {
          compiled[j] = x;
        }
        else {
          compiled[j] = bellCompiled;
          plus("/" + pattern[j] + "/");
          errors++;
        }
      }
      // patternCount becomes MANY_TIMES when the failure limit was reached, while compiled keeps
      // its full length.
      if(errors == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
