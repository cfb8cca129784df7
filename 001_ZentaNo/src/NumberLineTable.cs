/*
 * Prints every line of standard input or a file whose regex match result differs from inverted.
 * Each printed line is prefixed by its number, right-aligned in a field of column characters, and
 * then separator. The constructor builds wideSpace once from column GAP strings, and separating
 * cuts the padding it needs from it for each line. Reading returns true when at least one line was
 * printed.
 */
using System;
using System.Text;

namespace ZentaNo {
  public class NumberLineTable : Perusable {

    Int32   column;
    String  wideSpace;


    String separating(Int32 lineNumber, String line) {
      String s = lineNumber.ToString();
      Int32 width = s.Length;
      Int32 remnant = column - width;
      if(remnant > 0) {
        s = wideSpace.Substring(0, remnant) + s + separator + line;
      }
      else {
        remnant = 0 - remnant;
        s = s.Substring(remnant) + separator + line;
      }
      return s;
    }


    public override Boolean reading() {
      Boolean result = false;
      String line = EMPTY;
      try {
        Int32 lineNumber = 1;
        while(true) {
          line = Console.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(separating(lineNumber, line));
          }
          // Advanced for every line read, so printed numbers are positions in the source.
          lineNumber++;
        }
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e101");
      }
      return result;
    }


    public override Boolean reading(String fileName) {
      Boolean result = false;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, Encoding.Default);
        String line = EMPTY;
        Int32 lineNumber = 1;
        while(true) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(separating(lineNumber, line));
          }
          lineNumber++;
        }
        file.Close();
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e102");
      }
      return result;
    }


    public override Boolean reading(String fileName, Encoding encoding) {
      Boolean result = false;
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, encoding);
        String line = EMPTY;
        Int32 lineNumber = 1;
        while(true) {
          line = file.ReadLine();
          if(line == null) {
            break;
          }
          m = x.Match(line);
          if(inverted ^ m.Success) {
            result = true;
            Console.WriteLine(separating(lineNumber, line));
          }
          lineNumber++;
        }
        file.Close();
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e103");
      }
      return result;
    }


    public NumberLineTable(String re, Int32 column, Boolean insensitive) {
      case_sensitive = ! insensitive;
      this.column = column;
      wideSpace = EMPTY;
      for(Int32 j = 0; j < this.column; j++) {
        wideSpace += GAP;
      }
      if(compiling(re)) {
        error = EMPTY;
      }
      else {
        error = @"compiling(re): /" + re + @"/";
      }
    }
  }
}
