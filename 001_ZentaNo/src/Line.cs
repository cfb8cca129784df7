/*
 * Prints every input line whose match against a single regular expression, XORed with the inverted
 * flag, comes out true. It reads either standard input or a file, in the default or a given
 * encoding. The constructor compiles the pattern through the base class and stores an empty error
 * string on success, or one naming the pattern on failure. The reading overloads then match each
 * line with the regex held in x, and each returns true when at least one line was printed.
 */
using System;
using System.IO;
using System.Text;

namespace ZentaNo
{
    public class Line : Perusable
    {
        public Line(string re, bool insensitive)
        {
            this.case_sensitive = !insensitive;
            if(base.compiling(re)) {
                this.error = "";
            } else {
                this.error = "compiling(re): /" + re + "/";
            }
        }

        public override bool reading()
        {
            bool found = false;
            string s = "";

            try {
                // Reads until ReadLine returns null at the end of standard input, so the call
                // blocks while input stays open.
                while((s = Console.ReadLine()) != null) {
                    m = this.x.Match(s);
                    // XOR selects the line: with inverted false a matching line is printed, and
                    // with inverted true only a line that does not match is printed.
                    if(this.inverted ^ m.Success) {
                        found = true;
                        Console.WriteLine(s);
                    }
                }
            } catch(IOException er) {
                // An I/O failure is reported and recorded, and the lines already printed still
                // decide the returned value.
                Error.handler(er.ToString());
                this.plus("IOException e69");
            }
            return found;
        }

        public override bool reading(string fileName)
        {
            bool found = false;

            try {
                StreamReader sr = new StreamReader(fileName, Encoding.Default);
                string s = "";
                while((s = sr.ReadLine()) != null) {
                    m = this.x.Match(s);
                    if(this.inverted ^ m.Success) {
                        found = true;
                        Console.WriteLine(s);
                    }
                }
                sr.Close();
            } catch(IOException er) {
                Error.handler(er.ToString());
                this.plus("IOException e70");
            }
            return found;
        }

        public override bool reading(string fileName, Encoding encoding)
        {
            bool found = false;

            try {
                StreamReader sr = new StreamReader(fileName, encoding);
                string s = "";
                while((s = sr.ReadLine()) != null) {
                    m = this.x.Match(s);
                    if(this.inverted ^ m.Success) {
                        found = true;
                        Console.WriteLine(s);
                    }
                }
                sr.Close();
            } catch(IOException er) {
                Error.handler(er.ToString());
                this.plus("IOException e71");
            }
            return found;
        }
    }
}
