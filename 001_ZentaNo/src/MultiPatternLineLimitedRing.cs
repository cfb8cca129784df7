/*
 * Searches lines against several regular expressions and prints each selected line with a fixed
 * window of surrounding lines, followed by a DASH separator line. It reads standard input or a
 * file. A queue of length before + 1 + after slides over the input, one line in and one out per
 * read, and is printed and refilled with placeholders each time a window completes. The
 * constructor compiles every pattern and keeps the BELL regex in slots whose pattern failed. The
 * three reading overloads share the same loop and differ only in their line source and the tag
 * they record on failure.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo
{
    public class MultiPatternLineLimitedRing : Perusable
    {
        /// <summary>
        /// Context window: prepareRing fills it to ring_count entries, and every read dequeues one
        /// entry and enqueues one, so its length stays at ring_count while a reading loop runs.
        /// </summary>
        private Queue<string> ring = new Queue<string>();
        private int after;
        private int maximumLineCount;
        private int patternCount;
        /// <summary>
        /// Total window length, before + 1 + after; with before 2 and after 1 it holds four lines.
        /// </summary>
        private int ring_count;
        private Regex bellCompiled;
        private Regex[] compiled;
        private string[] pattern;

        public MultiPatternLineLimitedRing(
            string[] pn, int a, int before, int m, bool insensitive
        )
        {
            this.after = a;
            this.case_sensitive = !insensitive;
            this.ring_count = before + 1 + this.after;
            base.compiling(BELL);
            // compiling leaves its result in this.x, so the BELL regex is taken from x right after
            // this call, before any pattern compile replaces it.
            this.bellCompiled = this.x;

            this.error = "";
            this.maximumLineCount = m;
            this.patternCount = pn.Length;
            // Every slot starts as the same BELL regex reference, so slots the loop below never
            // reaches still hold a usable Regex.
            this.compiled = Enumerable.Repeat(this.bellCompiled, this.patternCount).ToArray();
            this.pattern = new string[this.patternCount];
            try {
                Array.Copy(pn, 0, this.pattern, 0, this.patternCount);
            } catch(ArgumentException er) {
                // Any ArgumentException from the copy is reported and recorded, and construction
                // carries on to the compile loop.
                Error.handler(er.ToString());
                this.plus("ArgumentException e143");
            }

            int j = 0;
            // After 40 bad patterns the loop stops, and any later slots keep the BELL regex.
            for(int i = 0; i < this.patternCount && j < MANY_TIMES; i++){
                // Each successful compile is read out of this.x before the next call overwrites
                // it; a failed one keeps the BELL regex and records the pattern text between
                // slashes.
                if(base.compiling(pattern[i])) {
                    this.compiled[i] = this.x;
                } else {
                    this.compiled[i] = this.bellCompiled;
                    this.plus("/" + pattern[i] + "/");
                    j++;
                }
            }
            if(j == MANY_TIMES) {
                this.patternCount = MANY_TIMES;
            }
        }

        /// <summary>
        /// Resets the window to ring_count single-space placeholders, so the queue is full before
        /// the first Dequeue and lines already printed do not reappear in the next window.
        /// </summary>
        private void prepareRing()
        {
            this.ring.Clear();
            for(int i = 0; i < this.ring_count; i++) {
                this.ring.Enqueue(" ");
            }
        }

        /// <summary>
        /// Prints the window oldest entry first, including any placeholders still in it, then the
        /// DASH line.
        /// </summary>
        private void showRing()
        {
            foreach(string s in this.ring) {
                Console.WriteLine(s);
            }
            Console.WriteLine(DASH);
        }

        public override bool reading()
        {
            bool isFound = false;
            bool haveShowedRing = false;
            int count = 0;
            string s = "";

            this.prepareRing();
            try {
                // With no after-context, a window is complete as soon as its last line is
                // selected, so the hit limit sits in the loop condition; a maximumLineCount of
                // zero or less reads no line at all.
                if(this.after <= 0) {
                    while(count < this.maximumLineCount && (s = Console.ReadLine()) != null) {
                        // Dropping the oldest entry before adding s keeps the queue at ring_count
                        // entries with the newest line last.
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        foreach(Regex t in this.compiled) {
                            // Inverted, a line counts when no pattern matches it. The first
                            // pattern that agrees counts the line once.
                            if(selecting(compiled, t, s)) {
                                isFound = true;
                                count++;
                                // The window ending in the hit is printed and then emptied, so the
                                // next window starts from placeholders instead of overlapping this
                                // one.
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                break;
                            }
                        }
                    }
                } else {
                    // afterCount counts lines read since the hit that opened the current window;
                    // the window is printed once after more lines have arrived.
                    int afterCount = 0;
                    while((s = Console.ReadLine()) != null) {
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        if(isFound) {
                            afterCount++;
                            if(afterCount >= this.after) {
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                // Reading stops only here, after a window has been printed, once
                                // count has reached maximumLineCount.
                                if(count >= this.maximumLineCount) {
                                    break;
                                }
                                afterCount = 0;
                                // Clearing isFound closes the window; the pattern check below
                                // still runs on this same line, so that line can open the next
                                // window.
                                isFound = false;
                            }
                        }
                        // A hit while a window is still open raises count and clears
                        // haveShowedRing, but afterCount keeps running, so the open window is not
                        // extended.
                        foreach(Regex t in this.compiled) {
                            if(selecting(compiled, t, s)) {
                                keepingHit(this.ring, s);
                                isFound = true;
                                haveShowedRing = false;
                                count++;
                                break;
                            }
                        }
                    }
                }
                // Input ended while a window was open; it is printed even though fewer than after
                // lines followed its hit.
                if(isFound) {
                    if(!haveShowedRing) {
                        this.showRing();
                        haveShowedRing = true;
                    }
                } else {
                    // Because isFound is cleared after each printed window, the result falls back
                    // to count, which is above zero when any line was selected.
                    isFound = count > 0;
                }
            } catch(InvalidOperationException er) {
                // Queue.Dequeue throws InvalidOperationException on an empty queue; the error is
                // reported, recorded and followed by label on standard error.
                Error.handler(er.ToString());
                this.plus("InvalidOperationException e150");
                Console.Error.WriteLine(label);
            } catch(IOException er) {
                Error.handler(er.ToString());
                this.plus("IOException e140");
            }
            return isFound;
        }

        /// <summary>
        /// Same loop as reading(), over a file opened with Encoding.Default; on
        /// InvalidOperationException the file name goes to standard error in place of label.
        /// </summary>
        public override bool reading(string fileName)
        {
            bool isFound = false;
            bool haveShowedRing = false;
            int count = 0;
            string s = "";

            this.prepareRing();
            try {
                StreamReader sr = new StreamReader(fileName, Encoding.Default);
                if(this.after <= 0) {
                    while(count < this.maximumLineCount && (s = sr.ReadLine()) != null) {
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        foreach(Regex t in this.compiled) {
                            if(selecting(compiled, t, s)) {
                                isFound = true;
                                count++;
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                break;
                            }
                        }
                    }
                } else {
                    int afterCount = 0;
                    while((s = sr.ReadLine()) != null) {
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        if(isFound) {
                            afterCount++;
                            if(afterCount >= this.after) {
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                if(count >= this.maximumLineCount) {
                                    break;
                                }
                                afterCount = 0;
                                isFound = false;
                            }
                        }
                        foreach(Regex t in this.compiled) {
                            if(selecting(compiled, t, s)) {
                                keepingHit(this.ring, s);
                                isFound = true;
                                haveShowedRing = false;
                                count++;
                                break;
                            }
                        }
                    }
                }
                // The reader is closed before the final window is printed, since that window is
                // held in ring and no longer needs the file.
                sr.Close();
                if(isFound) {
                    if(!haveShowedRing) {
                        this.showRing();
                        haveShowedRing = true;
                    }
                } else {
                    isFound = count > 0;
                }
            } catch(InvalidOperationException er) {
                Error.handler(er.ToString());
                this.plus("InvalidOperationException e151");
                Console.Error.WriteLine(fileName);
            } catch(IOException er) {
                Error.handler(er.ToString());
                this.plus("IOException e141");
            }
            return isFound;
        }

        /// <summary>
        /// Same loop as reading(string), with the file decoded in the given encoding and its own
        /// tags recorded on failure.
        /// </summary>
        public override bool reading(string fileName, Encoding encoding)
        {
            bool isFound = false;
            bool haveShowedRing = false;
            int count = 0;
            string s = "";

            this.prepareRing();
            try {
                StreamReader sr = new StreamReader(fileName, encoding);
                if(this.after <= 0) {
                    while(count < this.maximumLineCount && (s = sr.ReadLine()) != null) {
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        foreach(Regex t in this.compiled) {
                            if(selecting(compiled, t, s)) {
                                isFound = true;
                                count++;
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                break;
                            }
                        }
                    }
                } else {
                    int afterCount = 0;
                    while((s = sr.ReadLine()) != null) {
                        this.ring.Dequeue();
                        this.ring.Enqueue(s);
                        if(isFound) {
                            afterCount++;
                            if(afterCount >= this.after) {
                                this.showRing();
                                this.prepareRing();
                                haveShowedRing = true;
                                if(count >= this.maximumLineCount) {
                                    break;
                                }
                                afterCount = 0;
                                isFound = false;
                            }
                        }
                        foreach(Regex t in this.compiled) {
                            if(selecting(compiled, t, s)) {
                                keepingHit(this.ring, s);
                                isFound = true;
                                haveShowedRing = false;
                                count++;
                                break;
                            }
                        }
                    }
                }
                sr.Close();
                if(isFound) {
                    if(!haveShowedRing) {
                        this.showRing();
                        haveShowedRing = true;
                    }
                } else {
                    isFound = count > 0;
                }
            } catch(InvalidOperationException er) {
                Error.handler(er.ToString());
                this.plus("InvalidOperationException e152");
                Console.Error.WriteLine(fileName);
            } catch(IOException er) {
                Error.handler(er.ToString());
                this.plus("IOException e142");
            }
            return isFound;
        }

    }
}
