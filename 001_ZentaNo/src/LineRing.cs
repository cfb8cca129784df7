/*
 * Prints each selected line with up to before preceding lines and after following lines, as blocks
 * closed by a DASH line, from standard input or a file. A queue of length before + 1 + after holds
 * the most recent lines: every line read dequeues the oldest entry and enqueues itself. After each
 * printed block, prepareRing refills the queue with single-space placeholders, so placeholders
 * show where fewer lines were available. With after zero or less a block is printed as soon as a
 * line is selected; otherwise printing waits until after more lines have been read. The return
 * value tells whether any line was selected.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions ;

namespace ZentaNo {

public class LineRing : Perusable {
    // variables
    private Queue<string> ring = new Queue<string>() ;
    /// <summary>
    /// Lines to show after a hit; zero or less selects the immediate-print branch.
    /// </summary>
    private int after ;
    /// <summary>
    /// Queue length, before + 1 + after; prepareRing restores exactly this many entries.
    /// </summary>
    private int ring_count ;

    private void prepareRing()
    {
        // Clearing first keeps the length at ring_count even when called on a full ring.
        ring.Clear() ;
        for (int i = 0 ; i < ring_count ; i++) {
            ring.Enqueue( GAP );
        }
    }

    private void showRing()
    {
        // Prints every entry oldest first, placeholders included, then DASH.
        foreach (string each in ring) {
            Console.WriteLine( each ) ;
        }
        Console.WriteLine( DASH ) ;
    }

    public override bool reading()
    {
        // Set on a hit; in the after branch it stays true while the following lines are still
        // being collected.
        bool found_after = false ;

// ロールを続けて処理するかどうか。1回切り続けて処理しない時はtrue。
// ライン（柄）
        bool line = false ;
        // Counts selected lines, and decides the result when no block is pending at the end.
        int found = 0 ;

        string lineString = EMPTY ;

        // Fresh placeholders for each call, so lines from a previous source do not appear.
        prepareRing() ;

        try {
            // マッチフェイスの後ろから

            if (0 < after ) {
                // Lines read since the hit that opened the pending block; later hits inside the
                // wait do not restart it, so the block closes after lines counted from its first
                // hit.
                int countIn = 0 ;

                while ((lineString = Console.ReadLine()) != null) {
                    // Dequeue throws InvalidOperationException on an empty queue, which happens
                    // when ring_count is zero or less; the catch below handles it and writes the
                    // label to standard error.
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    if (found_after) {
                        countIn++;
                        if (after <= countIn) {
                            showRing();
                            prepareRing();
                            line = true;
                            countIn = 0;
                            found_after = false;
                        }
                    }

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        // If this same line just closed a block, prepareRing emptied the ring and
                        // the hit is put back as its newest entry.
                        keepingHit(ring, lineString);
                        found_after = true;
                        // Marks the new block as not yet printed for the check after input ends.
                        line = false;
                        found++;
                    }
                }
            } else {
                // Here the ring holds before + 1 lines, so each block is the hit plus up to before
                // lines ahead of it.
                while ((lineString = Console.ReadLine()) != null) {
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        found_after = true;
                        found++;
                        showRing();
                        prepareRing();
                        line = true;
                    }
                }
            }

            // Input ended during a wait: print what has been collected if its group was not printed
            // yet.
            if (found_after) {
                if (! line) {
                    showRing();
                    line = true;
                }
            } else {
                // Reached when no block is pending, because a closed block reset found_after, so
                // found decides the result.
                found_after = 0 < found ;
            }

        } catch (InvalidOperationException e) {
            Error.handler(e.ToString()) ;
            plus("InvalidOperationException e147") ;
            // Names the failing source on standard error.
            Console.Error.WriteLine( label ) ;
        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e72") ;
        }

        return found_after;
    }

    public override bool reading( string fileName )
    {
        bool found_after = false ;

// ロールを続けて処理するかどうか。1回切り続けて処理しない時はtrue。
// ライン（柄）
        bool line = false ;
        int found = 0 ;

        string lineString = EMPTY ;

        prepareRing() ;

        // A missing file throws FileNotFoundException, an IOException, and the call returns false.
        try {
            // 文字コードの再設定
            StreamReader file = new StreamReader( fileName, Encoding.Default ) ;

            if (0 < after ) {
                int countIn = 0 ;

                while ((lineString = file.ReadLine()) != null) {
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    if (found_after) {
                        countIn++;
                        if (after <= countIn) {
                            showRing();
                            prepareRing();
                            line = true;
                            countIn = 0;
                            found_after = false;
                        }
                    }

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        keepingHit(ring, lineString);
                        found_after = true;
                        line = false;
                        found++;
                    }
                }
            } else {
                while ((lineString = file.ReadLine()) != null) {
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        found_after = true;
                        found++;
                        showRing();
                        prepareRing();
                        line = true;
                    }
                }
            }

            file.Close();

            if (found_after) {
                if (! line) {
                    showRing();
                    line = true;
                }
            } else {
                found_after = 0 < found ;
            }

        } catch (InvalidOperationException e) {
            Error.handler(e.ToString()) ;
            plus("InvalidOperationException e148") ;
            Console.Error.WriteLine( fileName ) ;
        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e73") ;
        }

        return found_after ;
    }

    public override bool reading( string fileName, Encoding encoding )
    {
        bool found_after = false ;

// ロールを続けて処理するかどうか。1回切り続けて処理しない時はtrue。
// ライン（柄）
        bool line = false ;
        int found = 0 ;

        string lineString = EMPTY ;

        prepareRing() ;

        try {
            // Same algorithm as the Encoding.Default overload, reading with the caller's encoding.
            StreamReader file = new StreamReader( fileName, encoding ) ;

            if (0 < after ) {
                int countIn = 0 ;

                while ((lineString = file.ReadLine()) != null) {
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    if (found_after) {
                        countIn++;
                        if (after <= countIn) {
                            showRing();
                            prepareRing();
                            line = true;
                            countIn = 0;
                            found_after = false;
                        }
                    }

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        keepingHit(ring, lineString);
                        found_after = true;
                        line = false;
                        found++;
                    }
                }
            } else {
                while ((lineString = file.ReadLine()) != null) {
                    ring.Dequeue();
                    ring.Enqueue(lineString);

                    m = x.Match(lineString);

                    if (inverted ^ m.Success) {
                        found_after = true;
                        found++;
                        showRing();
                        prepareRing();
                        line = true;
                    }
                }
            }

            file.Close();

            if (found_after) {
                if (! line) {
                    showRing();
                    line = true;
                }
            } else {
                found_after = 0 < found ;
            }

        } catch (InvalidOperationException e) {
            Error.handler(e.ToString()) ;
            plus("InvalidOperationException e149") ;
            Console.Error.WriteLine( fileName ) ;
        } catch (IOException e) {
            Error.handler(e.ToString()) ;
            plus("IOException e74") ;
        }

        return found_after;
    }

    public LineRing(string re, int a, int before, bool insensitive)
    {
        // finalities
        after = a ;
        // Set before compiling below, which reads it.
        case_sensitive = ! insensitive ;
        // One slot for the hit plus before and after lines of context; e.g. before 2 and after 3
        // give 6.
        ring_count = before + 1 + after ;

        if (compiling(re)) {
            error = EMPTY ;
        } else {
            error = "compiling(re): /" + re + "/";
        }
    }
}
}
