/*
 * Prints context around lines selected by any of several regexes, keeping the latest lines in a
 * queue used as a fixed ring of before + 1 + after slots. Each line read pushes out the oldest
 * slot. When after is zero, the ring is printed and reset on every hit; otherwise a hit starts a
 * countdown of after further lines before printing. Each printed block ends with a DASH line, and
 * the ring is refilled with GAP entries afterwards so no line is shown twice. The three reading
 * overloads differ only in the source: standard input, a file in the default encoding, or a file
 * in a given encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
  public class MultiPatternLineRing : Perusable {
    private Int32   after;
    private Int32   patternCount;
    /// <summary>
    /// Equal to before + 1 + after. The ring keeps exactly this many entries, because every Enqueue
    /// is paired with a Dequeue.
    /// </summary>
    private Int32   ring_count;

    /// <summary>
    /// Regex compiled from BELL. It stays in every slot of compiled that no successfully compiled
    /// pattern replaced.
    /// </summary>
    private Regex   bellCompiled;
    private Regex[] compiled;

    private String[] pattern;

    private Queue<String> ring   = new Queue<String>();


    /// <summary>
    /// Refilling with ring_count GAP entries means that output near the start of the input shows
    /// GAP placeholders in place of lines that do not exist.
    /// </summary>
    private void prepareRing() {
      ring.Clear();
      for(Int32 j = 0; j < ring_count; j++) {
        ring.Enqueue(GAP);
      }
    }


    private void showRing() {
      foreach(String line in ring) {
        Console.WriteLine(line);
      }
      Console.WriteLine(DASH);
    }


    public override Boolean reading() {
      Boolean result   = false;
      Boolean found    = false;
      Int32   count    = 0;
      String  line     = EMPTY;
      prepareRing();
      try {
        // With after > 0, a hit cannot be printed at once, because the lines that follow it have
        // not been read yet.
        if(after > 0) {
          Int32 k = 0;
          while(true) {
            line = Console.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            if(result) {
              k++;
              if(k >= after) {
                showRing();
                prepareRing();
                found = true;
                k = 0;
                result = false;
              }
            }
            // The countdown runs before the pattern test, so the line that completes it is tested
            // only after the ring is reset. A second hit while one is pending does not restart k.
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                keepingHit(ring, line);
                result = true;
                found = false;
                count++;
                break;
              }
            }
          }
        }
        else {
          // Without trailing context the ring holds before + 1 lines, so it can be printed as soon
          // as the current line is a hit.
          while(true) {
            line = Console.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                result = true;
                count++;
                showRing();
                prepareRing();
                found = true;
                break;
              }
            }
          }
        }
        // A hit whose countdown did not finish is printed with the ring as it stands. Otherwise a
        // completed countdown may have cleared result, so it is rebuilt from count and is true
        // when any line was a hit.
        if (result) {
          if (! found) {
            showRing();
            found = true;
          }
        }
        else {
          result = count > 0;
        }
      }
      catch(InvalidOperationException E) {
        Error.handler(E.ToString());
        plus("InvalidOperationException e153");
        Console.Error.WriteLine(label);
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e75");
      }
      return result;
    }


    public override Boolean reading(String fileName) {
      Boolean result   = false;
      Boolean found    = false;
      Int32   count    = 0;
      String  line     = EMPTY;
      prepareRing();
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, Encoding.Default);
        if(after > 0) {
          Int32 k = 0;
          while(true) {
            line = file.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            if(result) {
              k++;
              if(k >= after) {
                showRing();
                prepareRing();
                found = true;
                k = 0;
                result = false;
              }
            }
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                keepingHit(ring, line);
                result = true;
                found = false;
                count++;
                break;
              }
            }
          }
        }
        else {
          while(true) {
            line = file.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                result = true;
                count++;
                showRing();
                prepareRing();
                found = true;
                break;
              }
            }
          }
        }
        file.Close();
        if(result) {
           if (! found) {
             showRing();
             found = true;
          }
        }
        else {
          result = count > 0;
        }
      }
      catch(InvalidOperationException E) {
        Error.handler(E.ToString());
        plus("InvalidOperationException e154");
        Console.Error.WriteLine(fileName);
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e76");
      }
      return result;
    }


    public override Boolean reading(String fileName, Encoding encoding) {
      Boolean result   = false;
      Boolean found    = false;
      Int32   count    = 0;
      String  line     = EMPTY;
      prepareRing();
      try {
        System.IO.StreamReader file = new System.IO.StreamReader(fileName, encoding);
        if(after > 0) {
          Int32 k = 0;
          while(true) {
            line = file.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            if(result) {
              k++;
              if(k >= after) {
                showRing();
                prepareRing();
                found = true;
                k = 0;
                result = false;
              }
            }
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                keepingHit(ring, line);
                result = true;
                found = false;
                count++;
                break;
              }
            }
          }
        }
        else {
          while(true) {
            line = file.ReadLine();
            if(line == null) {
              break;
            }
            ring.Dequeue();
            ring.Enqueue(line);
            foreach(Regex c in compiled) {
              if(selecting(compiled, c, line)) {
                result = true;
                count++;
                showRing();
                prepareRing();
                found = true;
                break;
              }
            }
          }
        }
        file.Close();
        if(result) {
           if (! found) {
             showRing();
             found = true;
          }
        }
        else {
          result = count > 0;
        }
      }
      catch(InvalidOperationException E) {
        Error.handler(E.ToString());
        plus("InvalidOperationException e155");
        Console.Error.WriteLine(fileName);
      }
      catch(System.IO.IOException E) {
        Error.handler(E.ToString());
        plus("IOException e77");
      }
      return result;
    }


    /// <summary>
    /// A pattern that fails to compile keeps BELL in its slot and is reported through plus. After
    /// MANY_TIMES failures the loop stops and patternCount is set to MANY_TIMES.
    /// </summary>
    public MultiPatternLineRing(String[] pn, Int32 a, Int32 before, Boolean insensitive) {
      after = a;
      case_sensitive = ! insensitive;
      ring_count = before + 1 + after;
      // compiling leaves its result in x, so x is copied here before it is reused for each
      // pattern.
      compiling(BELL);
      bellCompiled = x;
      error = EMPTY;
      patternCount = pn.Length;
      compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
      pattern = new String[patternCount];
      try {
        Array.Copy(pn, 0, pattern, 0, patternCount);
      }
      catch(ArgumentException E) {
        Error.handler(E.ToString());
        plus("ArgumentException e78");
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
      if(errors == MANY_TIMES) {
        patternCount = MANY_TIMES;
      }
    }
  }
}
