/*
 * Counts the lines of standard input or of a file that any of several regexes selects, and prints
 * one summary line: the label or file name, then separator, then the count. A line adds at most
 * one to the count, because the pattern loop stops at the first pattern that selects it. The
 * constructor fills compiled with a BELL regex and replaces each slot whose pattern compiles;
 * reading then walks those slots for every line. Each overload returns true when the count is
 * above zero.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
  public class MultiPatternMatchCount : Perusable {
    Int32   patternCount;

    Regex   bellCompiled;
    Regex[] compiled;

    String[] pattern;


    public override Boolean reading() {
      Boolean result = false;
      String s = label + separator;
      String line = EMPTY;
      try {
        Int32 count = 0;
        while(true) {
          line = Console.ReadLine();
          if(line == null) {
            break;
          }
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              count++;
              break;
            }
          }
        }
        // The summary is printed even when the count is zero, for example name + separator + "0",
        // but the return value is then false.
        Console.WriteLine(String.Concat(s, count.ToString()));
        if(count > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e40");
      }
      return result;
    }


    public override Boolean reading(String fileName) {
      Boolean result = false;
      try {
        Int32 count = 0;
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, Encoding.Default);
        String s = fileName + separator;
        while(true) {
          String line = file.ReadLine();
          if(line == null) {
            break;
          }
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              count++;
              break;
            }
          }
        }
        file.Close();
        Console.WriteLine(String.Concat(s, count.ToString()));
        if(count > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        // An IOException raised before the summary line, such as a file that cannot be opened,
        // means no count is printed for that source.
        Error.handler(E.ToString());
        plus("IOException e41");
      }
      return result;
    }


    public override Boolean reading(String fileName, Encoding encoding) {
      Boolean result = false;
      try {
        Int32 count = 0;
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, encoding);
        String s = fileName + separator;
        while(true) {
          String line = file.ReadLine();
          if(line == null) {
            break;
          }
          foreach(Regex c in compiled) {
            if(selecting(compiled, c, line)) {
              count++;
              break;
            }
          }
        }
        file.Close();
        Console.WriteLine(String.Concat(s, count.ToString()));
        if(count > 0) {
          result = true;
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e42");
      }
      return result;
    }


    public MultiPatternMatchCount(String[] pn, Boolean insensitive) {
      case_sensitive = ! insensitive;
      compiling(BELL);
      bellCompiled = x;
      error = EMPTY;
      patternCount = pn.Length;
      // Every slot starts as the BELL regex, so slots left after a failed or skipped compile are
      // never null.
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new String[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch(ArgumentException E) {
        Error.handler(E.ToString());
        plus("ArgumentException e43");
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
      // When the failure limit is reached, the compile loop has stopped early, and patternCount
      // records MANY_TIMES instead of the number of patterns.
      if(errors == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
