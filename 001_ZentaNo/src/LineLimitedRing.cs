/*
 * Prints each selected line with context as one block: up to before lines ahead of it and after
 * lines behind it, taken from a fixed-size queue and followed by DASH. prepareRing fills the queue
 * with single-space placeholders at the start and after every shown block. A block near the start
 * of input, or close behind another block, therefore prints placeholders where lines are missing.
 * The result is true when at least one line was selected.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace ZentaNo
{
  public class LineLimitedRing : Perusable
  {
    /// <summary>
    /// The last ring_count lines read, oldest first, which is the order showRing prints them in.
    /// </summary>
    private Queue<string> ring = new Queue<string>();
    private int after;
    /// <summary>
    /// In the after&gt;0 branch it is checked only when a block closes, so several matches in one
    /// block can carry lineCount past it.
    /// </summary>
    private int maximumLineCount;
    /// <summary>
    /// before + 1 + after; for example, before 2 and after 3 give 6 slots.
    /// </summary>
    private int ring_count;

    /// <summary>
    /// With ring_count zero or less nothing is enqueued, and the next Dequeue throws
    /// InvalidOperationException, which reading catches.
    /// </summary>
    private void prepareRing()
    {
      ring.Clear();
      for (int nth=0;  nth<ring_count;  nth++) {
        ring.Enqueue(" ");
      }
    }
//------------------------------------------------------------------------------
    private void showRing()
    {
      foreach (string line_ in ring) {
        Console.WriteLine(line_);
      }
      Console.WriteLine(DASH);
    }
//------------------------------------------------------------------------------
    public override bool reading()
    {
      bool hit = false;
      bool reserved = false;        // "reserved" means already shown
      int lineCount = 0;
      string line = "";

      prepareRing();
      try {
        if (after > 0) {                // looking for lines after match
          // Counts lines since the first match of the pending block; a later match inside the
          // window does not reset it.
          int iAfter = 0;
          while ((line = Console.ReadLine()) != null) {
            // Drop the oldest line before adding the new one, so the size stays at ring_count and
            // the current line is the newest.
            ring.Dequeue();
            ring.Enqueue(line);
            if (hit) {                  // present line is after match line
              iAfter++;
              if (iAfter >= after) {    // "reserved" will be TRUE
                // Example with before 1, after 2 and input a, b, c, d, where only b is selected: c
                // makes iAfter 1, d makes it 2, and a, b, c, d are printed.
                showRing();
                prepareRing();
                reserved = true;
                // The limit is tested only here, after the block is shown; breaking leaves hit and
                // reserved true, so nothing more is printed.
                if (lineCount >= maximumLineCount) {
                  break;
                }
                iAfter = 0;
                hit = false;
              }
            }
            // Tested after the window check, so a line that closes one block and is itself
            // selected starts a new pending block on the reset ring.
            m = x.Match(line);
            if (inverted^m.Success) {
              keepingHit(ring, line);
              hit = true;
              reserved = false;
              lineCount++;
            }
          }
        }
        else while (lineCount < maximumLineCount) {
          line = Console.ReadLine();
          if (line == null) {
            break;
          }
          ring.Dequeue();
          ring.Enqueue(line);
          m = x.Match(line);
          if (inverted^m.Success) {
            hit = true;
            lineCount++;
            showRing();
            prepareRing();
            reserved = true;
          }
        }
        if (hit) {
          // Input ended inside a window: the last ring_count lines read are shown, so fewer than
          // after lines follow the match.
          if (!reserved) {
            showRing();
            reserved = true;
          }
        }
        else {
          // A closed block clears hit, so lineCount decides whether anything was selected.
          hit = (lineCount > 0);
        }
      }
      catch (InvalidOperationException e) {
        Error.handler(e.ToString());
        plus("InvalidOperationException e144");
        // The file overloads print fileName here instead.
        Console.Error.WriteLine(label);
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e118");
      }
      return hit;
    }

    /// <summary>
    /// Same steps as reading(), with the file read through Encoding.Default.
    /// </summary>
    public override bool reading(string fileName)
    {
      bool hit = false;
      bool reserved = false;        // "reserved" means already shown
      int lineCount = 0;
      string line = "";

      prepareRing();

      try {
        StreamReader sr = new StreamReader(fileName, Encoding.Default);
        if (after > 0) {                // looking for lines after match
          int iAfter = 0;
          while ((line = sr.ReadLine()) != null) {
            ring.Dequeue();
            ring.Enqueue(line);
            if (hit) {                  // present line is after match line
              iAfter++;
              if (iAfter >= after) {    // "reserved" will be TRUE
                showRing();
                prepareRing();
                reserved = true;
                if (lineCount >= maximumLineCount) {
                  break;
                }
                iAfter = 0;
                hit = false;
              }
            }
            m = x.Match(line);
            if (inverted^m.Success) {
              keepingHit(ring, line);
              hit = true;
              reserved = false;
              lineCount++;
            }
          }
        }
        else while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          ring.Dequeue();
          ring.Enqueue(line);
          m = x.Match(line);
          if (inverted^m.Success) {
            hit = true;
            lineCount++;
            showRing();
            prepareRing();
            reserved = true;
          }
        }
        sr.Close();
        if (hit) {
          if (!reserved) {
            showRing();
            reserved = true;
          }
        }
        else {
          hit = (lineCount > 0);
        }
      }
      catch (InvalidOperationException e) {
        Error.handler(e.ToString());
        plus("InvalidOperationException e145");
        Console.Error.WriteLine(fileName);
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e119");
      }
      return hit;
    }

    /// <summary>
    /// Same as the overload above, except that the caller chooses the encoding.
    /// </summary>
    public override bool reading(string fileName, Encoding encoding)
    {
      bool hit = false;
      bool reserved = false;        // "reserved" means already shown
      int lineCount = 0;
      string line = "";

      prepareRing();
      try {
        StreamReader sr = new StreamReader(fileName, encoding);
        if (after > 0) {                // looking for lines after match
          int iAfter = 0;
          while ((line = sr.ReadLine()) != null) {
            ring.Dequeue();
            ring.Enqueue(line);
            if (hit) {                  // present line is after match line
              iAfter++;
              if (iAfter >= after) {    // "reserved" will be TRUE
                showRing();
                prepareRing();
                reserved = true;
                if (lineCount >= maximumLineCount) {
                  break;
                }
                iAfter = 0;
                hit = false;
              }
            }
            m = x.Match(line);
            if (inverted^m.Success) {
              keepingHit(ring, line);
              hit = true;
              reserved = false;
              lineCount++;
            }
          }
        }
        else while (lineCount < maximumLineCount) {
          line = sr.ReadLine();
          if (line == null) {
            break;
          }
          ring.Dequeue();
          ring.Enqueue(line);
          m = x.Match(line);
          if (inverted^m.Success) {
            hit = true;
            lineCount++;
            showRing();
            prepareRing();
            reserved = true;
          }
        }
        sr.Close();
        if (hit) {
          if (!reserved) {
            showRing();
            reserved = true;
          }
        }
        else {
          hit = (lineCount > 0);
        }
      }
      catch (InvalidOperationException e) {
        Error.handler(e.ToString());
        plus("InvalidOperationException e146");
        Console.Error.WriteLine(fileName);
      }
      catch (IOException e) {
        Error.handler(e.ToString());
        plus("IOException e120");
      }
      return hit;
    }
//--------------------------------------------------------------------------
    public LineLimitedRing(string re, int a, int before, int m, bool insensitive)
    {
      after = a;
      case_sensitive = !insensitive;
      ring_count = before+1+after;
      maximumLineCount = m;
      if (compiling(re)) {
        error = "";
        return;
      }
      else {
        error = "compiling(re): /"+re+"/";
      }
    }
  }
}
