/*
 * Parses the command-line switches into flags and a single wildcard, then either prints a version
 * or help text and exits, or hands the wildcard and two flags to a DirReduce and runs it. All
 * arguments are read in one pass before any action, so a switch takes effect wherever it appears.
 * Any argument that is not a known switch replaces the wildcard, so the last one wins.
 */
using System;
using System.Text;

namespace DirG
{
    class Program
    {
        static void Main(string[] args)
        {
            bool examples = true;
            bool loud = true;
            bool showRegularExpression = false;
            bool reduceToCurrentDirectory = false;
            bool version = false;
            string wildcard = "";
            foreach (string arg in args)
            {
                // An empty argument stops parsing and the arguments after it are ignored; with no
                // wildcard given, the empty string is passed on.
                if (String.IsNullOrEmpty(arg)) break;
                switch (arg)
                {
                    case "-g":
                        reduceToCurrentDirectory = true;
                        break;
                    case "--help":
                        // Help leaves examples true, so the usage examples are printed; --version
                        // and -V clear it and print only the version line.
                        version = true;
                        break;
                    case "-q":
                        loud = false;
                        break;
                    case "--re":
                        showRegularExpression = true;
                        break;
                    case "--version":
                        examples = false;
                        version = true;
                        break;
                    case "-V":
                        examples = false;
                        version = true;
                        break;
                    default:
                        // Any unrecognised text, including an unknown switch, becomes the
                        // wildcard; with arguments "a" and "b" the wildcard is "b".
                        wildcard = arg;
                        break;
                }
            }
            if (version)
            {
                versionMessages(examples, loud);
                // The exit code follows -q: 2 when loud and 1 when quiet, so version and help
                // requests never reach the DirReduce run.
                if (loud) Environment.Exit(2);
                else Environment.Exit(1);
            }
            DirReduce dirReduce = new DirReduce(wildcard, reduceToCurrentDirectory, showRegularExpression);
            dirReduce.run();
        }
        private static void versionMessages(bool examples, bool loud)
        {
            StringBuilder construct = new StringBuilder();
            construct.Append("DirG Version ");
            construct.Append(1.01);
            construct.Append("\r\n\r\n");
            // The version line is followed either by the full examples list or, for --version and
            // -V, by a single hint to use --help.
            if (examples)
            {
                construct.Append("DirG \"*.txt\"");
                construct.Append("\r\n");
                construct.Append("DirG --re \"*.txt\"");
                construct.Append("\r\n");
                construct.Append("DirG --version");
                construct.Append("\r\n");
                construct.Append("DirG -g");
                construct.Append("\r\n");
                construct.Append("DirG -V");
                construct.Append("\r\n");
                construct.Append("DirG --help -q");
                construct.Append("\r\n");
            }
            else
            {
                construct.Append("DirG --help");
                construct.Append("\r\n");
            }
            string display = construct.ToString();
            // Loud output goes to standard error, while quiet output (-q) goes to standard output.
            if (loud) Console.Error.WriteLine(display);
            else Console.WriteLine(display);
        }
    }
}
