/*
 * Scans standard input or a file line by line with the one regex compiled by the constructor and
 * stops at the first selected line, where a line is selected when its match result differs from
 * inverted. At that line it prints the label (for standard input) or the file name and returns
 * true. A source with no selected line prints nothing and returns false.
 */
using System;
using System.Text.RegularExpressions;

namespace ZentaNo {
  public class FileRequired : Perusable {

    public override Boolean reading() {
      Boolean result = false;
      String s = label;
      String line = EMPTY;
      try {
        while(true) {
          line = Console.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          // XOR with inverted: when inverted is false a matching line is selected, and when it is
          // true a non-matching line is selected.
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(s);
            break;
          }
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e4");
      }
      return result;
    }


    public override Boolean reading(String fileName) {
      Boolean result = false;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, System.Text.Encoding.Default);
        String line = EMPTY;
        while(true) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(fileName);
            break;
          }
        }
        file.Close();
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e5");
      }
      return result;
    }


    public override Boolean reading(String fileName, System.Text.Encoding encoding) {
      Boolean result = false;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, encoding);
        String line = EMPTY;
        while(true) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(fileName);
            break;
          }
        }
        file.Close();
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e6");
      }
      return result;
    }


    /// <summary>
    /// The regex is left in x before any reading call. When it fails to compile, error holds the
    /// pattern between slashes instead of being empty.
    /// </summary>
    public FileRequired(String re, Boolean insensitive) {
      case_sensitive = ! insensitive;
      if(compiling(re)) {
        error = EMPTY;
      }
      else {
        error = @"compiling(re): /" + re + @"/";
      }
    }
  }
}
