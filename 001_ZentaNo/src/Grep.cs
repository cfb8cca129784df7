/*
 * Runs a grep-style search. commandLine turns the arguments into flags, a pattern and a file
 * specification. run then builds a text file that lists the files to search, picks one Perusable
 * reader from the flag combination, and passes it each listed path. The list comes from cmd.exe
 * running DIR or ls, or from AceList, and a list line may name an encoding after a '<'. run reads
 * the fields that commandLine sets, so commandLine has to be called first, and
 * singleCharacterParameters can split clustered short options before that. Many paths end in
 * Environment.Exit: 0 after a match, 1 for none, and 2 for most reported errors unless -q turns
 * them into 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Security;
using System.Threading;
using System.Text;

namespace ZentaNo {
    internal class Grep {
        /// <summary>
        /// Passed as the append argument of every StreamWriter here, so each file this class writes
        /// is overwritten. It is also reused as UseShellExecute = false in CHCP, useDIR and use_ls,
        /// which RedirectStandardOutput requires.
        /// </summary>
        private const bool NO_APPENDING = false;

        /// <summary>
        /// Passed to trimming for the -f pattern file name, so no ^ or $ anchors are added to a
        /// path.
        /// </summary>
        private const bool NEITHER_CARET_NOR_DOLLAR = false;

        private const bool SERIAL_NUMBER = true;

        private const double VERSION = 1.01;

        /// <summary>
        /// These four values select which loop run's final switch calls. BINARY_GREP is 0,
        /// ENCODED_GREP 1 and MIXED_GREP 2, and ASCII_GREP (3) reaches asciiGrep through the
        /// default branch.
        /// </summary>
        private const int ASCII_GREP = 3;

        private const int BINARY_GREP = 0;

        /// <summary>
        /// Chunk size, in chars, for copying a child process's redirected standard output into a
        /// file.
        /// </summary>
        private const int CHAR_ARRAY_SIZE = 4096;

        /// <summary>
        /// Used as the length of the "CP" prefix in addCodePage and as the length of the
        /// two-character backslash-quote check in trimming. In singleCharacterParameters it is the
        /// index of an argument's third character.
        /// </summary>
        private const int CP_SIZE = 2;

        /// <summary>
        /// The command values are INTERNAL 0, DIR 1 and LS 2. provideFileNameListText switches on
        /// them, and commandLine writes a batch file only when command &gt; 0, that is, for the
        /// external DIR or ls listers.
        /// </summary>
        private const int DIR = 1;

        private const int ENCODED_GREP = 1;

        /// <summary>
        /// Lengths of "--encoding=" (11 characters) and "--label=" (8 characters), skipped to reach
        /// the value after the equals sign.
        /// </summary>
        private const int ENCODING_EQUALS_SIZE = 11;

        private const int ENCODING_SIZE = 1;

        private const int ERROR = 2;

        private const int FIELD_WIDTH = 48;

        /// <summary>
        /// Besides meaning status 0, FOUND serves as index 0, as the CompareTo result for equal
        /// strings and as a zero count throughout.
        /// </summary>
        private const int FOUND = 0;

        private const int INTERNAL = 0;

        /// <summary>
        /// Returned by useDIR and use_ls when the lister fails. run discards
        /// provideFileNameListText's result, so these never reach the exit code.
        /// </summary>
        private const int IO_ERROR = 5;

        private const int LABEL_EQUALS_SIZE = 8;

        private const int LS = 2;

        /// <summary>
        /// Default limit on polls for a non-empty list file. Each poll sleeps WAITING_FOR_A_FILE
        /// (100 ms), so the default of 40 gives up after about 4 seconds. -b with a number
        /// overrides it.
        /// </summary>
        private const int MANY_TIMES = 40;

        /// <summary>
        /// Equals int.MaxValue and means "no -m limit". run tests for equality with it to choose
        /// between the unlimited readers and the Limited readers.
        /// </summary>
        private const int MAXIMUM_LINE_COUNT = 2147483647;

        private const int MIXED_GREP = 2;

        /// <summary>
        /// Returned by sequence_to_integer when the text is not a number. The -A, -B and -C
        /// handlers turn it into 0.
        /// </summary>
        private const int NOT_CONVERTED = -1;

        private const int OTHERWISE = 1;

        private const int QUEUE_ARRAY_SIZE = 384;

        private const int REGEX_ERROR = 3;

        /// <summary>
        /// Upper bound for ringCount = before + 1 + after. For example, -C200 gives 200 + 1 + 200 =
        /// 401, which is capped to 383, while before and after keep their values.
        /// </summary>
        private const int RING_COUNT = 383;

        private const int SAFE_AND_SOUND = 0;

        private const int SECURITY_ERROR = 6;

        private const int SLOW = 600;

        /// <summary>
        /// Both waits are in milliseconds: the list-file poll in run and the pause after deleting
        /// the list file.
        /// </summary>
        private const int WAITING_FOR_A_FILE = 100;

        private const int WAITING_UNTIL_FILE_IS_DELETED = 100;

        /// <summary>
        /// A list file shorter than 1 byte counts as not yet written or empty.
        /// </summary>
        private const long TOO_SMALL = 1;

        private const string ACE = "--ace";

        /// <summary>
        /// Between -e and -e-, each argument that matches no option is stored as one pattern line.
        /// Nearly every other option also ends the sequence.
        /// </summary>
        private const string ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_END = "-e-";

        private const string ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_START = "-e";

        private const string AFTER = "-A";

        private const string ASCII_DASH = "--ascii";

        private const string ASCII_YES = "-y";

        private const string BATCH = "-b";

        private const string BEFORE = "-B";

        /// <summary>
        /// Argument strings for cmd.exe. The plain DIR and ls forms get the file specification
        /// appended. The recursive ls form is used with nothing appended.
        /// </summary>
        private const string C_CHCP = "/C CHCP";

        private const string C_DIR_B = "/C DIR /B ";

        private const string C_DIR_B_BATCH = "/C C:\\ZentaNo\\DIR_B.bat";

        private const string C_DIR_S_B = "/C DIR /S /B ";

        private const string C_DIR_S_B_BATCH = "/C C:\\ZentaNo\\DIR_S_B.bat";

        private const string C_LS_1 = "/C ls -1 ";

        private const string C_LS_1_BATCH = "/C C:\\ZentaNo\\LS_1.bat";

        private const string C_LS_R_1 = "/C ls -R -1 ";

        private const string C_LS_R_1_BATCH = "/C C:\\ZentaNo\\LS_R_1.bat";

        private const string CARET = "^";

        private const string CARET_PARENTHESIS = "^(";

        /// <summary>
        /// Fixed path that receives the output of CHCP for checkingCHCP_TEXT to read.
        /// </summary>
        private const string CHCP_TEXT = "C:\\ZentaNo\\CHCP.txt";

        private const string CLOSE_DOLLAR = ")$";

        private const string CMD_EXE = "cmd.exe";

        private const string CODE_PAGE = "-#";

        private const string COLON_GAP = ": ";

        private const string CONTEXT = "-C";

        private const string CONTROL_CHARACTERS = "-[";

        private const string COUNT = "-c";

        private const string COUNT_EQUALS_ZERO = "-L";

        private const string COUNT_EXCEEDS_ZERO = "--ce";

        private const string CP = "CP";

        private const string CURRENT_DIRECTORY = "-g";

        private const string DIR_B = "DIR /B ";

        private const string DIR_B_BAT = "C:\\ZentaNo\\DIR_B.bat";

        private const string DIR_S_B = "DIR /S /B ";

        private const string DIR_S_B_BAT = "C:\\ZentaNo\\DIR_S_B.bat";

        private const string DIR_TERM = "--dir";

        private const string DOLLAR = "$";

        private const string DOUBLE_SPACED = "\r\n\r\n";

        private const string ELAPSE = "--elapse";

        private const string EMPTY = "";

        /// <summary>
        /// Separator inside a list line: the text before '&lt;' is the path and the text after it
        /// is a key into d.
        /// </summary>
        private const string ENCODING = "<";

        private const string ENCODING_EQUALS = "--encoding=";

        private const string ERROR_TEXT = "error.txt";

        private const string EUC_JP = "EUC-JP";

        private const string EXTERNAL_BATCH = "--bat";

        private const string FILE_NAME_FOR_EACH_MATCH = "-H";

        private const string FILE_NAME_LIST = "FNL";

        /// <summary>
        /// Default name of the list file. -j replaces it in fileNameListText with a name from
        /// TimeName.
        /// </summary>
        private const string FILE_NAME_LIST_TEXT = "fileName.txt";

        private const string FILE_NAMES_REQUIRED = "-l";

        private const string GAP = " ";

        private const string HELP = "--help";

        private const string HYPHEN = "-";

        private const string I_O_EXCEPTION = "IOException";

        private const string INSENSITIVE = "-i";

        private const string INTERNAL_TERM = "--in";

        private const string INVERTED = "-v";

        private const string JIKOKU = "-j";

        private const string KANJI_8 = "-8";

        private const string KANJI_EUC_JP = "-Ke";

        private const string KANJI_SHIFT_JIS = "-Ks";

        private const string KANJI_UTF_8 = "-Ku";

        private const string KANJI_WINDOWS31J = "-Kw";

        private const string KUDA = "-k";

        private const string LABEL_EQUALS = "--label=";

        private const string LINE_NUMBER = "-n";

        private const string LS_1 = "ls -1 ";

        private const string LS_1_BAT = "C:\\ZentaNo\\LS_1.bat";

        private const string LS_R_1 = "ls -R -1 ";

        private const string LS_R_1_BAT = "C:\\ZentaNo\\LS_R_1.bat";

        private const string MAXIMUM = "-m";

        private const string MILLISECONDS = "-@";

        private const string MS932 = "MS932";

        /// <summary>
        /// checkingCHCP_TEXT and singleCharacterParameters look up single characters in this string
        /// to recognise a digit.
        /// </summary>
        private const string N_0TO9 = "0123456789";

        private const string NEW_LINE = "\r\n";

        private const string NO_BATCH = "-b-";

        private const string NO_ERROR = "no error";

        private const string NO_LOGO = "";

        private const string NO_PATH = "-p-";

        private const string OBTAIN_PATTERNS_FROM_FILE = "-f";

        private const string ONE_MILLISECOND = "1";

        private const string PATTERNS_TEXT = "patterns.txt";

        private const string QUIET = "-q";

        private const string QUOTE = "'";

        private const string RECURSIVELY_LIST_ALL_FILES = "-r";

        private const string REDIRECT = " > ";

        /// <summary>
        /// Pattern used when no pattern argument is given. It matches a digit from 0 to 4, then any
        /// digit, then a space.
        /// </summary>
        private const string REGULAR_EXPRESSION = "[01234][0-9] ";

        private const string SEPARATE_TEXT = "separate.txt";

        private const string SEPARATOR = "-S";

        private const string SHIFT_JIS = "Shift_JIS";

        private const string SHOW_REGULAR_EXPRESSION = "--re";

        private const string SIDE_ACE_EXE = "SideAce.exe";

        /// <summary>
        /// A bare "-" argument sets specialFileName, so run reads standard input through
        /// r.reading() before the listed files are searched.
        /// </summary>
        private const string SPECIAL_FILE_NAME = "-";

        private const string STANDARD_INPUT = "stdin";

        private const string TABLE = "-T";

        private const string TEXT_EDITOR = "-I";

        private const string TEXT_FILE = ".txt";

        private const string TICK = "--tick";

        private const string UNIX = "-u";

        private const string UTF_8 = "UTF-8";

        private const string VERSION_PHRASE = "--version";

        private const string VERSION_TERM = "-V";

        private const string WHOLE_LINE = "-x";

        /// <summary>
        /// Backslash plus single quote. trimming turns a pattern wrapped in this pair into one
        /// wrapped in plain quotes.
        /// </summary>
        private const string YEN_QUOTE = "\\'";

        /// <summary>
        /// Maps encoding names to Encoding objects. run fills it before any lookup. inquire and the
        /// encoded loops index it, and a name that is not present raises KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Encoding> d = new Dictionary<string, Encoding>();

        /// <summary>
        /// True only between -e and the next option or -e-. While it is true, the default branch of
        /// commandLine stores arguments as patterns instead of reading them as a pattern or a file.
        /// </summary>
        private bool anotherRegularExpression;
        private bool countEqualsZero;
        private bool countExceedsZero = false;
        /// <summary>
        /// dir and windows choose the lister: --dir sets both, --in clears dir, and -u clears both.
        /// selected reads them to set command.
        /// </summary>
        private bool dir = true;
        private bool elapsed;
        private bool examples = true;
        private bool externalBatch;
        private bool fileNameForEachMatch;
        private bool fileNamesRequired = false;
        private bool found = false;
        /// <summary>
        /// Cleared by -p-. With -u, -r and -g, it decides whether UnixNotationAdapter calls
        /// adaptingReducing or closeSubdirectoryGate.
        /// </summary>
        private bool fullPath = true;
        private bool insensitive = false;
        private bool inverted = false;
        private bool lineNumberFollowed = false;
        private bool listOfPatterns = false;
        /// <summary>
        /// Cleared by -q. When false, error exits use 1 instead of 2, most messages to standard
        /// error are suppressed, and versionMessages writes to standard output.
        /// </summary>
        private bool loud = true;
        private bool matchCount = false;
        /// <summary>
        /// Set when commandLine has accepted a file argument. run builds the list only when this is
        /// true, and otherwise prints usage and exits.
        /// </summary>
        private bool newListShallBeProvided = false;
        /// <summary>
        /// Set by -b-, by -k, or when the last argument starts with a quote or names a hyphen file
        /// that cannot be opened. run then skips building a list.
        /// </summary>
        private bool noListing;
        private bool reduceToCurrentDirectory = false;
        /// <summary>
        /// Read only by binaryGrep. It defaults to true, so -I mode also runs the control-character
        /// replacement.
        /// </summary>
        private bool replaceControlCharacters = true;
        private bool showRegularExpression;
        private bool specialFileName;
        private bool standardInput;
        private bool textEditor;
        private bool throughSubdirectories;
        private bool ticktock;
        private bool wholeLine = false;
        private bool windows = true;

        /// <summary>
        /// Shared buffer for copying child output. CHCP, useDIR and use_ls allocate a new array for
        /// every chunk read.
        /// </summary>
        private char[] char_array;

        private int after;
        private int before;
        private int command = DIR;
        private int fieldWidth;
        /// <summary>
        /// Defaults to MIXED_GREP, which honours a per-line '&lt;' encoding and otherwise uses the
        /// reader's own default.
        /// </summary>
        private int manager = MIXED_GREP;
        private int manyTimes = MANY_TIMES;
        private int maximumLineCount = MAXIMUM_LINE_COUNT;
        private int regularExpressionCount;
        /// <summary>
        /// A value of 1 means no context lines. Any value above 1, set by -A, -B or -C, selects a
        /// Ring reader.
        /// </summary>
        private int ringCount = 1;

        /// <summary>
        /// Holds the most recent argument that was neither an option nor a pattern under -e. This
        /// is often the file specification, but it is the pattern itself when no file follows.
        /// </summary>
        private string argument = EMPTY;
        private string fileNameListText = FILE_NAME_LIST_TEXT;
        /// <summary>
        /// Key into d for the input encoding. MS932 maps to Encoding.Default, and -K options, -8
        /// and --encoding= replace it.
        /// </summary>
        private string inputEncoding = MS932;
        private string label = STANDARD_INPUT;
        private string patternSyntax = NO_ERROR;
        private string re = REGULAR_EXPRESSION;
        private string regularExpressionText = PATTERNS_TEXT;
        private string separator = COLON_GAP;
        private string wildCards = "*.*";

        /// <summary>
        /// Deletes the file named FILE_NAME_LIST_TEXT, not fileNameListText, so after -j the
        /// timestamped list stays. File.Delete does not throw for a missing file. The sleep gives
        /// the deletion time before a lister writes the file again.
        /// </summary>
        private bool deleteFileNameText() {
            bool success = true;
            try {
                File.Delete(FILE_NAME_LIST_TEXT);
                Thread.Sleep(WAITING_UNTIL_FILE_IS_DELETED);
            } catch (IOException e) {
                success = false;
                Error.handler(e.ToString());
                      if (loud) {
                        Console.Error.WriteLine("IOException e9");
                      }
            }
            return success;
        }

        /// <summary>
        /// Checks that d holds the key by indexing it. A missing key exits the process with 2, or 1
        /// under -q, so this method only returns when it succeeds.
        /// </summary>
        private bool inquire(string encoding_method) {
            bool success = true;
            try {
                Encoding s = d[encoding_method];
            } catch (KeyNotFoundException e) {
                success = false;
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("KeyNotFoundException e178");
                    Environment.Exit(ERROR);
                  }
                  else {
                    Environment.Exit(OTHERWISE);
                  }
            }
            return success;
        }

        /// <summary>
        /// Writes a one-line batch file for the selected lister. For example, recursive Windows
        /// with f = "*.cs" and list "fileName.txt" writes "DIR /S /B *.cs &gt; fileName.txt". The
        /// recursive ls form writes no file specification, and the result is "ls -R -1  &gt;
        /// fileName.txt".
        /// </summary>
        private bool makeBatchFile(
             bool subdirectories,
                 string f,
                 string fileNameListText
         ) {
            bool success = true;
            try {
                StreamWriter sw;
                if (subdirectories) {
                    if (windows) {
                        sw = new StreamWriter(DIR_S_B_BAT, NO_APPENDING, Encoding.Default);
                        sw.Write(DIR_S_B);
                        sw.Write(f);
                    }
                    else {
                        sw = new StreamWriter(LS_R_1_BAT, NO_APPENDING, Encoding.Default);
                        sw.Write(LS_R_1);
                    }
                    sw.Write(REDIRECT);
                    sw.Write(fileNameListText);
                    sw.Close();
                }
                else {
                    if (windows) {
                        sw = new StreamWriter(DIR_B_BAT, NO_APPENDING, Encoding.Default);
                        sw.Write(DIR_B);
                    }
                    else {
                        sw = new StreamWriter(LS_1_BAT, NO_APPENDING, Encoding.Default);
                        sw.Write(LS_1);
                    }
                    sw.Write(f);
                    sw.Write(REDIRECT);
                    sw.Write(fileNameListText);
                    sw.Close();
                }
            } catch (IOException e) {
                success = false;
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e10");
                  }
            }
            return success;
        }

        /// <summary>
        /// Creates separate.txt containing ": ", so a later -S finds a separator file after a
        /// failed read.
        /// </summary>
        private bool preparingSeparateText() {
            bool success = true;
            try {
                StreamWriter sw = new StreamWriter(SEPARATE_TEXT, NO_APPENDING, Encoding.Default);
                sw.Write(COLON_GAP);
                sw.Close();
            } catch (IOException e) {
                success = false;
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e11");
                  }
            }
            return success;
        }

        /// <summary>
        /// Starts SideAce.exe without redirecting its output or waiting for it. Process.Start
        /// throws Win32Exception when the executable cannot be started, and that case is reported
        /// instead of ending the parse.
        /// </summary>
        private bool sideAce() {
            bool success = true;
            try {
                Process p = new Process();
                p.StartInfo.FileName = SIDE_ACE_EXE;
                p.StartInfo.Arguments = NO_LOGO;
                p.Start();
            } catch (Exception e) when (e is SecurityException || e is System.ComponentModel.Win32Exception) {
                success = false;
                if (loud) {
                  Console.Error.WriteLine(e.ToString());
                }
            } catch (IOException e) {
                success = false;
                if (loud) {
                  Console.Error.WriteLine(e.ToString());
                }
            }
            return success;
        }

        /// <summary>
        /// Runs "cmd.exe /C CHCP" and copies its whole standard output into CHCP_TEXT. The loop
        /// runs until EndOfStream, so all output is copied before Close.
        /// </summary>
        private bool CHCP() {
            bool success = true;
            try {
                int c;
                Process p = new Process();
                p.StartInfo.FileName = CMD_EXE;
                p.StartInfo.Arguments = C_CHCP;
                p.StartInfo.UseShellExecute = NO_APPENDING;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                StreamReader sr = p.StandardOutput;
                StreamWriter sw = new StreamWriter(CHCP_TEXT, NO_APPENDING, Encoding.Default);
                // Read returns the count actually filled, which can be below 4096, and only that
                // many chars are written.
                while (! sr.EndOfStream) {
                    char_array = new char[CHAR_ARRAY_SIZE];
                    c = sr.Read(char_array, 0, CHAR_ARRAY_SIZE);
                    sw.Write(char_array, 0, c);
                }
                p.Close();
                sw.Close();
            } catch (SecurityException e) {
                success = false;
                if (loud) {
                  Console.Error.WriteLine(e.ToString());
                }
            } catch (IOException e) {
                success = false;
                if (loud) {
                  Console.Error.WriteLine(e.ToString());
                }
            }
            return success;
        }

        /// <summary>
        /// Prints only the digits from the first line of CHCP_TEXT. For example, a line "page: 932"
        /// prints 932. This displays the active code page number without the surrounding text.
        /// </summary>
        private bool checkingCHCP_TEXT() {
            bool success = true;
            try {
                int i;
                StreamReader sr = new StreamReader(CHCP_TEXT, Encoding.Default);
                string s, t = sr.ReadLine();
                for (int j = 0; j < t.Length; ++j) {
                    s = t.Substring(j, ENCODING_SIZE);
                    i = N_0TO9.IndexOf(s);
                    if (i >= 0) {
                      Console.Write(s);
                    }
                }
                Console.WriteLine();
                sr.Close();
            } catch (IOException e) {
                success = false;
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e16");
                  }
            }
            return success;
        }

        /// <summary>
        /// Tests whether an argument that begins with "-" is a readable file. FileNotFoundException
        /// is an IOException, so a missing file returns false, and commandLine then treats the
        /// input as standard input.
        /// </summary>
        private bool tryToOpenHyphenFile(string s) {
            bool success = true;
            try {
                StreamReader sr = new StreamReader(s, Encoding.Default);
                sr.Close();
            } catch (IOException e) {
                success = false;
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e19");
                  }
            }
            return success;
        }

        /// <summary>
        /// Reads each path in the name list and searches every entry that is not a directory. found
        /// stays true once any file has a hit.
        /// </summary>
        private int asciiGrep(Perusable r) {
            // The status stays 0 if the whole list is read. File.GetAttributes throws for a listed
            // path that no longer exists, which ends the loop. The loop then returns 2 when loud,
            // and under -q returns 0 if a match was already seen or 1 if not.
            int status = FOUND;
            try {
                string s;
                StreamReader sr = new StreamReader(fileNameListText, Encoding.Default);
                while ((s = sr.ReadLine()) != null) {
                    // A folder is skipped whatever other attributes, such as Hidden, it has.
                    if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                        found |= r.reading(s);
                    }
                }
                sr.Close();
            } catch (IOException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e20");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            }
            return status;
        }

        /// <summary>
        /// The list may mix plain paths with "path&lt;encoding" lines. For example, "a.txt&lt;UTF8"
        /// gives j = 5, s = "a.txt" and u = "UTF8", so the file is read with d["UTF8"]. In -I mode
        /// a file for which tooManyControlCharacters returns true is skipped.
        /// </summary>
        private int binaryGrep(Perusable r) {
            // Looked up outside the try block. run's earlier inquire call has already exited the
            // process if this key is missing.
            Encoding decoding_method = d[inputEncoding];
            int status = FOUND;
            try {
                int j;
                string s, u, t;
                StreamReader sr = new StreamReader(fileNameListText, Encoding.Default);
                while ((t = sr.ReadLine()) != null) {
                    j = t.IndexOf(ENCODING);
                    if (j >= 0) {
                        s = t.Substring(FOUND, j);
                        ++j;
                        u = t.Substring(j);
                        decoding_method = d[u];
                        if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                            if (textEditor) {
                                if (r.tooManyControlCharacters(s)) {
                                    continue;
                                }
                            }
                            if (replaceControlCharacters) {
                                s = r.replaceControlCharactersWithCaretCapitals(s);
                                // The replacement's result becomes the path that is read. The
                                // literal result "IOException" marks a failure, and that entry is
                                // skipped.
                                if (I_O_EXCEPTION.CompareTo(s) == FOUND) {
                                    continue;
                                }
                            }
                            found |= r.reading(s, decoding_method);
                        }
                    }
                    else {
                        s = t;
                        if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                            if (textEditor) {
                                if (r.tooManyControlCharacters(s)) {
                                    continue;
                                }
                            }
                            if (replaceControlCharacters) {
                                s = r.replaceControlCharactersWithCaretCapitals(s);
                                if (I_O_EXCEPTION.CompareTo(s) == FOUND) {
                                    continue;
                                }
                            }
                            found |= r.reading(s);
                        }
                    }
                }
                sr.Close();
            } catch (IOException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e21");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            } catch (KeyNotFoundException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("KeyNotFoundException e22");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            }
            return status;
        }

        /// <summary>
        /// Removes any "&lt;encoding" suffix but ignores the name. Every file is decoded with
        /// inputEncoding, which the -K options, -8 or --encoding= select. For example,
        /// "a.txt&lt;UTF8" is read as a.txt using d[inputEncoding].
        /// </summary>
        private int encodedGrep(Perusable r) {
            Encoding decoding_method = d[inputEncoding];
            int status = FOUND;
            try {
                int j;
                string s, t;
                StreamReader sr = new StreamReader(fileNameListText, Encoding.Default);
                while ((t = sr.ReadLine()) != null) {
                    j = t.IndexOf(ENCODING);
                    if (j >= 0) {
                        s = t.Substring(FOUND, j);
                    }
                    else {
                        s = t;
                    }
                    // An unknown encoding cannot occur here, because the suffix is never looked
                    // up. Only the attribute check and the reader can fail.
                    if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                        found |= r.reading(s, decoding_method);
                    }
                }
                sr.Close();
            } catch (IOException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e23");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            } catch (KeyNotFoundException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("KeyNotFoundException e24");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            }
            return status;
        }

        /// <summary>
        /// Like binaryGrep without the control-character steps. A line with '&lt;' is read with the
        /// encoding it names, and a plain line goes to r.reading(s) with the reader's own default.
        /// </summary>
        private int mixedGrep(Perusable r) {
            Encoding decoding_method = d[inputEncoding];
            int status = FOUND;
            try {
                int j;
                string s, u, t;
                StreamReader sr = new StreamReader(fileNameListText, Encoding.Default);
                while ((t = sr.ReadLine()) != null) {
                    j = t.IndexOf(ENCODING);
                    if (j >= 0) {
                        s = t.Substring(FOUND, j);
                        ++j;
                        u = t.Substring(j);
                        decoding_method = d[u];
                        if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                            found |= r.reading(s, decoding_method);
                        }
                    }
                    else {
                        s = t;
                        if ((File.GetAttributes(s) & FileAttributes.Directory) != FileAttributes.Directory) {
                            found |= r.reading(s);
                        }
                    }
                }
                sr.Close();
            } catch (IOException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("IOException e25");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            } catch (KeyNotFoundException e) {
                Error.handler(e.ToString());
                  if (loud) {
                    Console.Error.WriteLine("KeyNotFoundException e26");
                    status = ERROR;
                  }
                  else if (found) {
                    status = SAFE_AND_SOUND;
                  }
                  else {
                    status = OTHERWISE;
                  }
            }
            return status;
        }

        /// <summary>
        /// DIR and LS run an external lister on the whole wildCards string. The internal case
        /// deletes the list and runs AceList once per space-separated specification. run ignores
        /// the result this returns.
        /// </summary>
        private int provideFileNameListText(bool subdirectories) {
            AceList a;
            int i = FOUND, maximum = FOUND;
            // Repeated spaces yield empty entries, which the loop skips. For example, "*.cs
            // *.txt" splits into "*.cs", "" and "*.txt".
            string[] s = wildCards.Split(' ');
            switch (command) {
                case DIR:
                  i = useDIR();
                  break;
                case LS:
                  i = use_ls();
                  break;
                default:
                  File.Delete(fileNameListText);
                  foreach (string q in s) {
                      if (EMPTY.CompareTo(q) != FOUND) {
                          a = new AceList(
                          fileNameListText,
                          q,
                          reduceToCurrentDirectory,
                          showRegularExpression,
                          subdirectories
                          );
                          i = a.internalMethod(q);
                          if (i > maximum) {
                              maximum = i;
                          }
                      }
                  }
                  break;
            }
            return i;
        }

        /// <summary>
        /// Returns DIR or INTERNAL on Windows and LS otherwise. On Windows it also normalises the
        /// scope. With -g (both flags set) recursion is turned off, and without -r the search is
        /// reduced to the current directory. The parameters shadow the fields of the same names.
        /// </summary>
        private int selected(bool dir, bool windows) {
            int i = OTHERWISE;
            if (windows) {
                  if (dir) {
                      i = DIR;
                      if (throughSubdirectories) {
                          if (reduceToCurrentDirectory) {
                              throughSubdirectories = false;
                          }
                      }
                      else {
                          reduceToCurrentDirectory = true;
                      }
                  }
                  else {
                      i = INTERNAL;
                      if (throughSubdirectories) {
                          if (reduceToCurrentDirectory) {
                              throughSubdirectories = false;
                          }
                      }
                      else {
                          reduceToCurrentDirectory = true;
                      }
                  }
            }
            else {
                i = LS;
            }
            return i;
        }

        /// <summary>
        /// Convert.ToInt32 parses decimal text. On a FormatException the exception text goes to
        /// error.txt and the result is NOT_CONVERTED (-1). Other exceptions, such as overflow, are
        /// not caught here.
        /// </summary>
        private int sequence_to_integer(string s) {
            int result = NOT_CONVERTED;
            try {
                result = Convert.ToInt32(s);
                return result;
            } catch (FormatException e) {
                StreamWriter sw = new StreamWriter(ERROR_TEXT, NO_APPENDING, Encoding.Default);
                sw.WriteLine(e.ToString());
                sw.Close();
            }
            return result;
        }

        /// <summary>
        /// The steps run in order. It builds the encoding table, chooses and configures a reader,
        /// checks patterns, obtains or checks the list file, reports timing, and then searches. The
        /// process exits early on bad patterns, on missing input, and on a non-zero result from a
        /// grep loop.
        /// </summary>
        public int run() {
            Elapse main_clock = new Elapse();
            int i, status = OTHERWISE;
            int j = FOUND;
            // Every branch of the selection chain below assigns r, so this first reader is always
            // replaced.
            Perusable r = new MatchCount(
            re,
            insensitive
            );
            Stopwatch stopwatch_a = Stopwatch.StartNew();
            Stopwatch stopwatch_b = Stopwatch.StartNew();
            string t = EMPTY;
            int index;
            // A name containing "CP" gets its own entry first. For example, "--encoding=CP1252"
            // gives index 0 and "1252", so Encoding.GetEncoding(1252) is stored under "CP1252".
            // None of the fixed keys below contains "CP", so the later Add calls do not collide
            // with it.
            index = inputEncoding.IndexOf(CP);
            if (index >= FOUND) {
                addCodePage(inputEncoding, index);
            }
            // Several keys are aliases for the same encoding, such as "UTF8" and "UTF-8", or
            // "SJIS" and "Shift_JIS". This lets any accepted spelling match a list line's suffix.
            d.Add("ASCII", Encoding.ASCII);
            d.Add("EUC_JP", Encoding.GetEncoding("euc-jp"));
            d.Add("ISO-8859-1", Encoding.GetEncoding(28591));
            d.Add("ISO8859_1", Encoding.GetEncoding(28591));
            d.Add("JIS", Encoding.GetEncoding("iso-2022-jp"));
            d.Add("SJIS", Encoding.GetEncoding("shift_jis"));
            d.Add("Unicode", Encoding.Unicode);
            d.Add("US_ASCII", Encoding.GetEncoding("us-ascii"));
            d.Add("UTF-16", Encoding.Unicode);
            d.Add("UTF-32", Encoding.UTF32);
            d.Add("UTF-7", Encoding.UTF7);
            d.Add("UTF8", Encoding.UTF8);
            d.Add(EUC_JP, Encoding.GetEncoding("euc-jp"));
            d.Add(MS932, Encoding.Default);
            d.Add(SHIFT_JIS, Encoding.GetEncoding("shift_jis"));
            d.Add(UTF_8, Encoding.UTF8);
            // Exits before any reading if the chosen encoding name is not a key of d.
            inquire(inputEncoding);
            // Restarted here, so the tick count leaves out building the encoding table.
            if (ticktock) {
                stopwatch_a = Stopwatch.StartNew();
            }
            if (elapsed) {
                main_clock.setting();
            }
            // The pattern file is read twice: once to count its lines into j, then again to fill
            // an array of that size. For example, a 3-line file gives pattern[0] to pattern[2].
            if (listOfPatterns) {
                int k;
                try {
                    StreamReader sr = new StreamReader(regularExpressionText, Encoding.Default);
                    while ((re = sr.ReadLine()) != null) {
                        ++j;
                    }
                    sr.Close();
                }
                catch (FileNotFoundException e) {
                    if (loud) {
                      Console.Error.WriteLine("FileNotFoundException e27");
                      Console.Error.WriteLine(e.ToString());
                      Environment.Exit(ERROR);
                    }
                    else {
                      Environment.Exit(OTHERWISE);
                    }
                }
                // If the file gets shorter between the two passes, the break leaves the remaining
                // entries null.
                string[] pattern = new string[j];
                try {
                    StreamReader sr = new StreamReader(regularExpressionText, Encoding.Default);
                    for (k = FOUND; k < j; ++k) {
                        re = sr.ReadLine();
                        if (re == null) {
                          break;
                        }
                        pattern[k] = re;
                    }
                    sr.Close();
                }
                catch (IOException e) {
                    if (loud) {
                      Console.Error.WriteLine("IOException e28");
                      Console.Error.WriteLine(e.ToString());
                      Environment.Exit(ERROR);
                    }
                    else {
                      Environment.Exit(OTHERWISE);
                    }
                }
                // The order of precedence is: -l, -c, -L and --ce first, then whether -m was
                // given, then -H, then -n, with -T adding the Table variant. Context rings are
                // chosen only when neither -H nor -n is set. For example, -H -n -T20 without -m
                // selects the FileNumberLineTable family.
                if (fileNamesRequired) {
                    if (matchCount) {
                      if (countExceedsZero) {
                        r = new MultiPatternMatchCountExceedsZero(
                        pattern,
                        insensitive
                        );
                      }
                      else if (countEqualsZero) {
                        r = new MultiPatternMatchCountEqualsZero(
                        pattern,
                        insensitive
                        );
                      }
                      else {
                        r = new MultiPatternMatchCount(
                        pattern,
                        insensitive
                        );
                      }
                    }
                    else {
                      r = new MultiPatternFileRequired(
                      pattern,
                      insensitive
                      );
                    }
                }
                else if (maximumLineCount == MAXIMUM_LINE_COUNT) {
                    if (fileNameForEachMatch) {
                        if (lineNumberFollowed) {
                          if (fieldWidth > FOUND) {
                            r = new MultiPatternFileNumberLineTable(
                            pattern,
                            fieldWidth,
                            insensitive
                            );
                          }
                          else {
                            r = new MultiPatternFileNumberLine(
                            pattern,
                            insensitive
                            );
                          }
                        }
                        else {
                          r = new MultiPatternFileLine(
                          pattern,
                          insensitive
                          );
                        }
                    }
                    else if (lineNumberFollowed) {
                      if (fieldWidth > FOUND) {
                          r = new MultiPatternNumberLineTable(
                          pattern,
                          fieldWidth,
                          insensitive
                          );
                      }
                      else {
                          r = new MultiPatternNumberLine(
                          pattern,
                          insensitive
                          );
                      }
                    }
                    else if (ringCount > OTHERWISE) {
                      r = new MultiPatternLineRing(
                      pattern,
                      after,
                      before,
                      insensitive
                      );
                    }
                    else {
                      r = new MultiPatternLine(
                      pattern,
                      insensitive
                      );
                    }
                }
                else if (fileNameForEachMatch) {
                    if (lineNumberFollowed) {
                      if (fieldWidth > FOUND) {
                        r = new MultiPatternFileNumberLineLimitedTable(
                        pattern,
                        fieldWidth,
                        maximumLineCount,
                        insensitive
                        );
                      }
                      else {
                        r = new MultiPatternFileNumberLineLimited(
                        pattern,
                        maximumLineCount,
                        insensitive
                        );
                      }
                    }
                    else {
                      r = new MultiPatternFileLineLimited(
                      pattern,
                      maximumLineCount,
                      insensitive
                      );
                    }
                }
                else if (lineNumberFollowed) {
                  if (fieldWidth > FOUND) {
                    r = new MultiPatternNumberLineLimitedTable(
                    pattern,
                    fieldWidth,
                    maximumLineCount,
                    insensitive
                    );
                  }
                  else {
                    r = new MultiPatternNumberLineLimited(
                    pattern,
                    maximumLineCount,
                    insensitive
                    );
                  }
                }
                else if (ringCount > OTHERWISE) {
                  r = new MultiPatternLineLimitedRing(
                  pattern,
                  after,
                  before,
                  maximumLineCount,
                  insensitive
                  );
                }
                else {
                  r = new MultiPatternLineLimited(
                  pattern,
                  maximumLineCount,
                  insensitive
                  );
                }
            }
            else {
                // The same decision tree as above, applied to the single pattern re instead of the
                // pattern array.
                if (fileNamesRequired) {
                    if (matchCount) {
                      if (countExceedsZero) {
                        r = new MatchCountExceedsZero(
                        re,
                        insensitive
                        );
                      }
                      else if (countEqualsZero) {
                        r = new MatchCountEqualsZero(
                        re,
                        insensitive
                        );
                      }
                      else {
                        r = new MatchCount(
                        re,
                        insensitive
                        );
                      }
                    }
                    else {
                      r = new FileRequired(
                      re,
                      insensitive
                      );
                    }
                }
                else if (maximumLineCount == MAXIMUM_LINE_COUNT) {
                    if (fileNameForEachMatch) {
                        if (lineNumberFollowed) {
                          if (fieldWidth > FOUND) {
                            r = new FileNumberLineTable(
                            re,
                            fieldWidth,
                            insensitive
                            );
                          }
                          else {
                            r = new FileNumberLine(
                            re,
                            insensitive
                            );
                          }
                        }
                        else {
                          r = new FileLine(
                          re,
                          insensitive
                          );
                        }
                    }
                    else if (lineNumberFollowed) {
                      if (fieldWidth > FOUND) {
                          r = new NumberLineTable(
                          re,
                          fieldWidth,
                          insensitive
                          );
                      }
                      else {
                          r = new NumberLine(
                          re,
                          insensitive
                          );
                      }
                    }
                    else if (ringCount > OTHERWISE) {
                      r = new LineRing(
                      re,
                      after,
                      before,
                      insensitive
                      );
                    }
                    else {
                      r = new Line(
                      re,
                      insensitive
                      );
                    }
                }
                else if (fileNameForEachMatch) {
                    if (lineNumberFollowed) {
                      if (fieldWidth > FOUND) {
                        r = new FileNumberLineLimitedTable(
                        re,
                        fieldWidth,
                        maximumLineCount,
                        insensitive
                        );
                      }
                      else {
                        r = new FileNumberLineLimited(
                        re,
                        maximumLineCount,
                        insensitive
                        );
                      }
                    }
                    else {
                      r = new FileLineLimited(
                      re,
                      maximumLineCount,
                      insensitive
                      );
                    }
                }
                else if (lineNumberFollowed) {
                  if (fieldWidth > FOUND) {
                    r = new NumberLineLimitedTable(
                    re,
                    fieldWidth,
                    maximumLineCount,
                    insensitive
                    );
                  }
                  else {
                    r = new NumberLineLimited(
                    re,
                    maximumLineCount,
                    insensitive
                    );
                  }
                }
                else if (ringCount > OTHERWISE) {
                  r = new LineLimitedRing(
                  re,
                  after,
                  before,
                  maximumLineCount,
                  insensitive
                  );
                }
                else {
                  r = new LineLimited(
                  re,
                  maximumLineCount,
                  insensitive
                  );
                }
            }
            // Configures the label used for standard input, the output separator and -v inversion
            // before any reading.
            r.setting(
            label,
            separator,
            inverted
            );
            // Any text other than "no error" is treated as a pattern problem. It is reported when
            // loud, and the process exits before a list is built or a file is read.
            patternSyntax = r.pileOfErrorMessages();
            if (NO_ERROR.CompareTo(patternSyntax) != FOUND) {
                if (loud) {
                  Console.Error.WriteLine(patternSyntax);
                  Environment.Exit(ERROR);
                }
                else {
                  Environment.Exit(OTHERWISE);
                }
            }
            // With standard input chosen, the reader consumes it and the process exits here: 0 for
            // a match, 1 for none, and 2 for errors when loud. With -b- alone, an existing
            // non-empty list file is required and searched as is.
            if (noListing) {
                if (standardInput) {
                    found = r.reading();
                    patternSyntax = r.pileOfErrorMessages();
                    if (NO_ERROR.CompareTo(patternSyntax) == FOUND) {
                        if (found) {
                          Environment.Exit(SAFE_AND_SOUND);
                        }
                        else {
                          Environment.Exit(OTHERWISE);
                        }
                    }
                    else if (loud) {
                      Console.Error.WriteLine(patternSyntax);
                      Environment.Exit(ERROR);
                    }
                    else {
                      Environment.Exit(OTHERWISE);
                    }
                }
                else {
                    try {
                        FileInfo fileNameList = new FileInfo(FILE_NAME_LIST_TEXT);
                        // FileInfo.Length throws FileNotFoundException, an IOException, for a
                        // missing file.
                        long fileLength = fileNameList.Length;
                        if (fileLength < TOO_SMALL) {
                            versionMessages(examples);
                            if (loud) {
                              Console.Error.WriteLine("fileLength < TOO_SMALL");
                              Environment.Exit(ERROR);
                            }
                            else {
                              Environment.Exit(OTHERWISE);
                            }
                        }
                    }
                    catch (Exception e) when (e is ArgumentException || e is IOException) {
                        Error.handler(e.ToString());
                        versionMessages(examples);
                        if (loud) {
                          Console.Error.WriteLine("ArgumentException e29");
                          Environment.Exit(ERROR);
                        }
                        else {
                          Environment.Exit(OTHERWISE);
                        }
                    }
                }
            }
            else {
                // A file argument triggers list building. Without one, the usage text is printed
                // and the process exits.
                if (newListShallBeProvided) {
                    provideFileNameListText(throughSubdirectories);
                }
                else {
                    versionMessages(examples);
                    if (loud) {
                      Environment.Exit(ERROR);
                    }
                    else {
                      Environment.Exit(OTHERWISE);
                    }
                }
                // The list may be written asynchronously by an external lister, so its length is
                // polled. Each pass sleeps 100 ms, even after success. The count is checked before
                // the loop condition, so with the default 40 the process exits once 41 attempts
                // have been made.
                FileStream fw;
                int tries = FOUND;
                long length = FOUND;
                while (length < TOO_SMALL) {
                    try {
                        fw = new FileStream(
                        fileNameListText,
                        FileMode.Open,
                        FileAccess.Read
                        );
                        length = fw.Length;
                        fw.Close();
                    } catch (IOException e) {
                        Error.handler(e.ToString());
                    }
                    Thread.Sleep(WAITING_FOR_A_FILE);
                    ++tries;
                    if (tries > manyTimes) {
                        if (loud) {
                          Console.Error.WriteLine("fileLength < TOO_SMALL");
                          Environment.Exit(ERROR);
                        }
                        else {
                          Environment.Exit(OTHERWISE);
                        }
                    }
                }
            }
            // This assigns found instead of ORing into it, but it runs before any grep loop, while
            // found is still false.
            if (specialFileName) {
                found = r.reading();
            }
            // Only the -u recursive case passes the list through UnixNotationAdapter. -g and -p-
            // then choose which of its three methods runs.
            if (throughSubdirectories && !windows) {
                UnixNotationAdapter una;
                una = new UnixNotationAdapter(
                fileNameListText,
                argument,
                loud,
                showRegularExpression
                );
                if (reduceToCurrentDirectory) {
                    if (fullPath) {
                      una.adaptingReducing();
                    }
                    else {
                      una.closeSubdirectoryGate();
                    }
                }
                else {
                    una.adapting();
                }
            }
            // The first figure covers setup up to the written list. stopwatch_b then times the
            // search, and the later figure adds both.
            if (ticktock) {
                stopwatch_a.Stop();
                Console.Write(stopwatch_a.ElapsedTicks);
                Console.WriteLine(" ticks");
                stopwatch_b = Stopwatch.StartNew();
            }
            // timeElapsed returns text, and "1" gets the singular wording. The message names the
            // list file only when one was built.
            if (elapsed) {
                t = main_clock.timeElapsed();
                if (noListing) {
                    if (ONE_MILLISECOND.CompareTo(t) == FOUND) {
                      Console.WriteLine("One millisecond elapsed.");
                    }
                    else {
                      Console.Write(t);
                      Console.WriteLine(" milliseconds elapsed.");
                    }
                }
                else {
                    if (ONE_MILLISECOND.CompareTo(t) == FOUND) {
                      Console.Write("One millisecond elapsed before ");
                      Console.Write(fileNameListText);
                      Console.WriteLine(" was written.");
                    }
                    else {
                      Console.Write(t);
                      Console.Write(" milliseconds elapsed before ");
                      Console.Write(fileNameListText);
                      Console.WriteLine(" was written.");
                    }
                }
            }
            // manager is set during parsing by -[, -I, --ascii, -y, the -K options, -8 and
            // --encoding=.
            switch (manager) {
                case BINARY_GREP:
                  i = binaryGrep(r);
                  break;
                case ENCODED_GREP:
                  i = encodedGrep(r);
                  break;
                case MIXED_GREP:
                  i = mixedGrep(r);
                  break;
                default:
                  i = asciiGrep(r);
                  break;
            }
            if (ticktock) {
                stopwatch_b.Stop();
                Console.Write(stopwatch_a.ElapsedTicks + stopwatch_b.ElapsedTicks);
                Console.WriteLine(" ticks");
            }
            if (elapsed) {
                t = main_clock.timeElapsed();
                if (ONE_MILLISECOND.CompareTo(t) == FOUND) {
                  Console.WriteLine("One millisecond elapsed from start to finish.");
                }
                else {
                  Console.Write(t);
                  Console.WriteLine(" milliseconds elapsed from start to finish.");
                }
            }
            // A grep loop returns 0 on success or quiet success, and 1 or 2 on failure. Those
            // failures end the process with that code here.
            if (i > FOUND) {
              Environment.Exit(i);
            }
            // Errors collected while reading are checked again. Without them, the exit status is 0
            // if any file matched and 1 otherwise.
            patternSyntax = r.pileOfErrorMessages();
            if (NO_ERROR.CompareTo(patternSyntax) == FOUND) {
                if (found) {
                  status = SAFE_AND_SOUND;
                }
                else {
                  status = OTHERWISE;
                }
            }
            else if (loud) {
              Console.Error.WriteLine(patternSyntax);
              status = ERROR;
            }
            else if (found) {
              status = SAFE_AND_SOUND;
            }
            else {
              status = OTHERWISE;
            }
            return status;
        }

        /// <summary>
        /// Runs cmd.exe with DIR /B, or DIR /S /B for -r, on the wildcard text and copies the
        /// output into the list file. For example, "*.cs" with -r becomes "/C DIR /S /B *.cs". With
        /// /S, DIR prints full paths.
        /// </summary>
        private int useDIR() {
            int status = FOUND;
            try {
                int k;
                Process p = new Process();
                p.StartInfo.FileName = CMD_EXE;
                if (throughSubdirectories) {
                  p.StartInfo.Arguments = C_DIR_S_B + wildCards;
                }
                else {
                  p.StartInfo.Arguments = C_DIR_B + wildCards;
                }
                p.StartInfo.UseShellExecute = NO_APPENDING;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                StreamReader sr = p.StandardOutput;
                StreamWriter sw = new StreamWriter(fileNameListText, NO_APPENDING, Encoding.Default);
                while (! sr.EndOfStream) {
                    char_array = new char[CHAR_ARRAY_SIZE];
                    k = sr.Read(char_array, 0, CHAR_ARRAY_SIZE);
                    sw.Write(char_array, FOUND, k);
                }
                p.Close();
                sw.Close();
            } catch (SecurityException e) {
                status = SECURITY_ERROR;
                Console.Error.WriteLine(e.ToString());
            } catch (IOException e) {
                status = IO_ERROR;
                Console.Error.WriteLine(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// Like useDIR, but runs ls through cmd.exe. The recursive form appends no file
        /// specification, so the list holds every file ls reports.
        /// </summary>
        private int use_ls() {
            int status = FOUND;
            try {
                int k;
                Process p = new Process();
                p.StartInfo.FileName = CMD_EXE;
                if (throughSubdirectories) {
                  p.StartInfo.Arguments = C_LS_R_1;
                }
                else {
                  p.StartInfo.Arguments = C_LS_1 + wildCards;
                }
                p.StartInfo.UseShellExecute = NO_APPENDING;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                StreamReader sr = p.StandardOutput;
                StreamWriter sw = new StreamWriter(fileNameListText, NO_APPENDING, Encoding.Default);
                while (! sr.EndOfStream) {
                    char_array = new char[CHAR_ARRAY_SIZE];
                    k = sr.Read(char_array, 0, CHAR_ARRAY_SIZE);
                    sw.Write(char_array, FOUND, k);
                }
                p.Close();
                sw.Close();
            } catch (SecurityException e) {
                status = SECURITY_ERROR;
                Console.Error.WriteLine(e.ToString());
            } catch (IOException e) {
                status = IO_ERROR;
                Console.Error.WriteLine(e.ToString());
            }
            return status;
        }

        /// <summary>
        /// q is where "CP" starts, and the number begins two characters later. For example,
        /// "CP1252" gives "1252".
        /// </summary>
        private void addCodePage(string s, int q) {
            q += CP_SIZE;
            string t = s.Substring(q);
            int n = sequence_to_integer(t);
            d.Add(s, Encoding.GetEncoding(n));
        }

        /// <summary>
        /// --version and -V clear examples, so only the version line and "ZentaNo --help" are
        /// printed. --help prints every example command. Under -q the text goes to standard output
        /// instead of standard error.
        /// </summary>
        private void versionMessages(bool examples) {
            StringBuilder sb = new StringBuilder();
            sb.Append("ZentaNo Version ");
            sb.Append(VERSION);
            sb.Append(DOUBLE_SPACED);
            if (examples) {
                sb.Append("DIR FNL*.txt | ZentaNo -c 'FNL'");
                sb.Append(NEW_LINE);
                sb.Append("DIR FNL*.txt | ZentaNo -c 'FNL' - bell.txt");
                sb.Append(NEW_LINE);
                sb.Append("DIR FNL*.txt | ZentaNo -c --label=DIR 'FNL' - bell.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --ace \"a\" bell.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --ace -8 \"琴\" Samuel.txt > ACE");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --ce -r \"fileNameListText\" \"*.cs\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --encoding=CP1252 \"gem\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --encoding=ISO-8859-1 \"gem\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --help -q");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo --version");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -# -V");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -# \"a\" bell.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -8 \"ダビデ\" Samuel.txt | MORE");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -8 \"琴\" Samuel.txt > ACE");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -8 \"立琴\" Samuel.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -A2 \"barefoot\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -b- -c -f Q.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -B3 \"[Cc]lasp\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c 'no' sayno.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c --ascii \"99 00\" rannu.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c --elapse \"Loyalty\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c --in \"[Ff]ree\" \"[Pps]*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c --tick \"Loyalty\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -@ \"Loyalty\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -b- \"stone\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -b80 \"stone\" poem.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -e \"[Ss]tone\" \"[Ee]arring\" -e- poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -f patterns.txt poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -i -[ \"watcom\" atnd.exe");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -i \"[^s]wind[^o]\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -j \"[^dfp][Rr]ank\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -g -p- \"fame\" \"/^[^f].*\\.txt$/\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -r \"fame\" \"/^[^f].*\\.txt$/\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -r \"fame\" \"/^[^f].*\\.txt$/i\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -r \"[Ff]ree\" \"[Pps]*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -r --bat \"[Ff]ree\" \"[Pps]*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -u -r --re \"fame\" \"[!f]*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -v \"\\a\" i_43.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -v \"< 43\" i_43.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -x \"Hope.\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c -y \"99 00\" rannu.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c \"\\'no\\'\" sayno.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -c \"< 43\" i_43.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -C4 \"^Line-384\" LineNo.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -curj --re \"\\sgem\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -e \"[Ss]tone\" \"[Ee]arring\" -c poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -H -n -S \"rock of my refuge\" Psalms.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -H -n -T16 -S \"fortress\" \"p*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -H -n -T20 \"crown\" \"p*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -H -r \"Regex\" \"*.cs\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -L -q \"[Lloyalty\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -L -r \":.*P\" \"*.cs\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -l -r \"fileNameListText\" \"*.cs\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -m3 \"bird\" \"p*.txt\"");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -n -T6 \"[Rr]ock\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -n \"realm\" poems.txt");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -V");
                sb.Append(NEW_LINE);
                sb.Append("ZentaNo -v \"Psalms\" Psalms.txt");
            }
            else {
                sb.Append("ZentaNo --help");
                sb.Append(NEW_LINE);
            }
            string messages = sb.ToString();
            if (loud) {
              Console.Error.WriteLine(messages);
            }
            else {
              Console.WriteLine(messages);
            }
        }

        /// <summary>
        /// Reads each argument once. An exact option string sets fields, and everything else goes
        /// to the default branch. The loop stops at the first null or empty entry, which ends the
        /// padding in an array from singleCharacterParameters. It returns the last positional
        /// argument.
        /// </summary>
        public string commandLine(string[] parameters) {
            bool patternExpected = true;
            bool showExamples = false;
            int index;
            Numbered x;
            StringBuilder regularExpressionWarehouse = new StringBuilder();
            TimeName timeName;
            string regularExpressions;
            StreamWriter sw;
            foreach (string s in parameters) {
                if (string.IsNullOrEmpty(s)) {
                  break;
                }
                switch (s) {
                    // Starts the side process at once, during parsing, whatever the other options
                    // are.
                    case ACE:
                      sideAce();
                      anotherRegularExpression = false;
                      break;
                    case ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_END:
                      anotherRegularExpression = false;
                      break;
                    case ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_START:
                      anotherRegularExpression = true;
                      break;
                    case ASCII_DASH:
                      manager = ASCII_GREP;
                      anotherRegularExpression = false;
                      break;
                    case ASCII_YES:
                      manager = ASCII_GREP;
                      anotherRegularExpression = false;
                      break;
                    // Runs chcp and prints the code page immediately. It does not end an -e
                    // pattern sequence.
                    case CODE_PAGE:
                      CHCP();
                      checkingCHCP_TEXT();
                      break;
                    case CONTROL_CHARACTERS:
                      manager = BINARY_GREP;
                      replaceControlCharacters = true;
                      anotherRegularExpression = false;
                      break;
                    case COUNT:
                      fileNamesRequired = true;
                      matchCount = true;
                      anotherRegularExpression = false;
                      break;
                    case COUNT_EQUALS_ZERO:
                      countEqualsZero = true;
                      fileNamesRequired = true;
                      matchCount = true;
                      anotherRegularExpression = false;
                      break;
                    case COUNT_EXCEEDS_ZERO:
                      countExceedsZero = true;
                      fileNamesRequired = true;
                      matchCount = true;
                      anotherRegularExpression = false;
                      break;
                    case CURRENT_DIRECTORY:
                      throughSubdirectories = true;
                      reduceToCurrentDirectory = true;
                      anotherRegularExpression = false;
                      break;
                    case DIR_TERM:
                      command = DIR;
                      dir = true;
                      windows = true;
                      anotherRegularExpression = false;
                      break;
                    case ELAPSE:
                      elapsed = true;
                      anotherRegularExpression = false;
                      break;
                    case EXTERNAL_BATCH:
                      externalBatch = true;
                      anotherRegularExpression = false;
                      break;
                    case FILE_NAMES_REQUIRED:
                      fileNamesRequired = true;
                      anotherRegularExpression = false;
                      break;
                    case FILE_NAME_FOR_EACH_MATCH:
                      fileNameForEachMatch = true;
                      anotherRegularExpression = false;
                      break;
                    case HELP:
                      showExamples = true;
                      break;
                    case INSENSITIVE:
                      insensitive = true;
                      anotherRegularExpression = false;
                      break;
                    case INTERNAL_TERM:
                      command = INTERNAL;
                      dir = false;
                      windows = true;
                      anotherRegularExpression = false;
                      break;
                    case INVERTED:
                      inverted = true;
                      anotherRegularExpression = false;
                      break;
                    // The new name applies only to later arguments. -j must come before the file
                    // argument, because makeBatchFile is called during parsing with the name
                    // current at that time.
                    case JIKOKU:
                      timeName = new TimeName(
                      FILE_NAME_LIST,
                      TEXT_FILE
                      );
                      fileNameListText = timeName.temporaryName(
                      SERIAL_NUMBER
                      );
                      anotherRegularExpression = false;
                      break;
                    case KANJI_8:
                      manager = ENCODED_GREP;
                      inputEncoding = UTF_8;
                      anotherRegularExpression = false;
                      break;
                    case KANJI_EUC_JP:
                      manager = ENCODED_GREP;
                      inputEncoding = EUC_JP;
                      anotherRegularExpression = false;
                      break;
                    case KANJI_SHIFT_JIS:
                      manager = ENCODED_GREP;
                      inputEncoding = SHIFT_JIS;
                      anotherRegularExpression = false;
                      break;
                    case KANJI_UTF_8:
                      manager = ENCODED_GREP;
                      inputEncoding = UTF_8;
                      anotherRegularExpression = false;
                      break;
                    case KANJI_WINDOWS31J:
                      manager = ENCODED_GREP;
                      inputEncoding = MS932;
                      anotherRegularExpression = false;
                      break;
                    // -k reads standard input instead of building a list, and run exits after
                    // reading it.
                    case KUDA:
                      noListing = true;
                      standardInput = true;
                      anotherRegularExpression = false;
                      break;
                    case LINE_NUMBER:
                      lineNumberFollowed = true;
                      anotherRegularExpression = false;
                      break;
                    case MILLISECONDS:
                      elapsed = true;
                      anotherRegularExpression = false;
                      break;
                    case NO_BATCH:
                      noListing = true;
                      anotherRegularExpression = false;
                      break;
                    case NO_PATH:
                      fullPath = false;
                      anotherRegularExpression = false;
                      break;
                    case OBTAIN_PATTERNS_FROM_FILE:
                      listOfPatterns = true;
                      anotherRegularExpression = false;
                      break;
                    case QUIET:
                      loud = false;
                      anotherRegularExpression = false;
                      break;
                    case RECURSIVELY_LIST_ALL_FILES:
                      throughSubdirectories = true;
                      anotherRegularExpression = false;
                      break;
                    // The separator file is read at parse time. If reading fails, ": " is kept and
                    // separate.txt is created for later runs.
                    case SEPARATOR:
                      separator = obtainSeparatorFromFile(SEPARATE_TEXT);
                      anotherRegularExpression = false;
                      break;
                    case SHOW_REGULAR_EXPRESSION:
                      showRegularExpression = true;
                      anotherRegularExpression = false;
                      break;
                    case SPECIAL_FILE_NAME:
                      specialFileName = true;
                      anotherRegularExpression = false;
                      break;
                    case TEXT_EDITOR:
                      manager = BINARY_GREP;
                      textEditor = true;
                      anotherRegularExpression = false;
                      break;
                    case TICK:
                      ticktock = true;
                      anotherRegularExpression = false;
                      break;
                    case UNIX:
                      command = LS;
                      dir = false;
                      windows = false;
                      anotherRegularExpression = false;
                      break;
                    case WHOLE_LINE:
                      wholeLine = true;
                      anotherRegularExpression = false;
                      break;
                    case VERSION_PHRASE:
                      examples = false;
                      showExamples = true;
                      break;
                    case VERSION_TERM:
                      examples = false;
                      showExamples = true;
                      break;
                    // Checks run in this order: an -e pattern, an --encoding= or --label= prefix
                    // at index 0, a numeric -b, -m, -T, -A, -B or -C, and finally a positional
                    // pattern or file specification.
                    default:
                      if (anotherRegularExpression) {
                          regularExpressionWarehouse.Append(s);
                          regularExpressionWarehouse.Append(NEW_LINE);
                          ++regularExpressionCount;
                          break;
                      }
                      index = s.IndexOf(ENCODING_EQUALS);
                      if (index == FOUND) {
                          manager = ENCODED_GREP;
                          index += ENCODING_EQUALS_SIZE;
                          inputEncoding = s.Substring(index);
                      }
                      else {
                          index = s.IndexOf(LABEL_EQUALS);
                          if (index == FOUND) {
                            index += LABEL_EQUALS_SIZE;
                            label = s.Substring(index);
                          }
                          else {
                            // IndexOf finds "-b" anywhere in the argument. The value from Numbered
                            // is kept only when its parameter is exactly "-b". Otherwise manyTimes
                            // returns to 40 and the later checks see the argument. == compares
                            // string values here.
                            index = s.IndexOf(BATCH);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                manyTimes = x.number();
                                if (BATCH == x.parameter()) {
                                  continue;
                                }
                                manyTimes = MANY_TIMES;
                            }
                            index = s.IndexOf(MAXIMUM);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                maximumLineCount = x.number();
                                if (MAXIMUM == x.parameter()) {
                                  continue;
                                }
                                maximumLineCount = MAXIMUM_LINE_COUNT;
                            }
                            index = s.IndexOf(TABLE);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                fieldWidth = x.number();
                                if (TABLE == x.parameter()) {
                                  continue;
                                }
                                fieldWidth = FOUND;
                            }
                            // For example, -A2 with no -B gives after = 2 and ringCount = 0 + 1 +
                            // 2 = 3. Both continue and break move on to the next argument, because
                            // nothing follows the switch in the loop.
                            index = s.IndexOf(AFTER);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                after = x.number();
                                if (AFTER.CompareTo(x.parameter()) == FOUND) {
                                    if (after == NOT_CONVERTED) {
                                      after = FOUND;
                                    }
                                    ringCount = before + OTHERWISE + after;
                                    if (RING_COUNT > ringCount) {
                                      continue;
                                    }
                                    ringCount = RING_COUNT;
                                    break;
                                }
                                after = FOUND;
                            }
                            index = s.IndexOf(BEFORE);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                before = x.number();
                                if (BEFORE.CompareTo(x.parameter()) == FOUND) {
                                    if (before == NOT_CONVERTED) {
                                      before = FOUND;
                                    }
                                    ringCount = before + OTHERWISE + after;
                                    if (RING_COUNT > ringCount) {
                                      continue;
                                    }
                                    ringCount = RING_COUNT;
                                    break;
                                }
                                before = FOUND;
                            }
                            // -C sets before and after to the same number. For example, -C4 gives
                            // ringCount 4 + 1 + 4 = 9.
                            index = s.IndexOf(CONTEXT);
                            if (index >= FOUND) {
                                x = new Numbered(s);
                                before = x.number();
                                if (CONTEXT.CompareTo(x.parameter()) == FOUND) {
                                    if (before == NOT_CONVERTED) {
                                      before = FOUND;
                                    }
                                    after = before;
                                    ringCount = before + OTHERWISE + after;
                                    if (RING_COUNT > ringCount) {
                                      continue;
                                    }
                                    ringCount = RING_COUNT;
                                    break;
                                }
                                before = FOUND;
                            }
                            // The first positional argument is the pattern, or with -f the pattern
                            // file name. Later ones are file specifications, and each one rebuilds
                            // the listing setup, so the last one wins. -f and -x must come before
                            // the pattern to take effect.
                            argument = s;
                            if (listOfPatterns) {
                                if (patternExpected) {
                                  regularExpressionText = trimming(argument, NEITHER_CARET_NOR_DOLLAR);
                                  patternExpected = false;
                                  continue;
                                }
                            }
                            else if (patternExpected) {
                                // trimming removes quoting, and with -x anchors the pattern to the
                                // whole line.
                                re = trimming(argument, wholeLine);
                                patternExpected = false;
                                continue;
                            }
                            // -b-, -k and -q do not stop the pattern from being taken. -b- and -k
                            // only stop file arguments from scheduling a new list.
                            if (! noListing) {
                                deleteFileNameText();
                                newListShallBeProvided = true;
                                command = selected(dir, windows);
                                wildCards = argument;
                                if (command > FOUND && externalBatch) {
                                  makeBatchFile(
                                  throughSubdirectories,
                                  argument,
                                  fileNameListText
                                  );
                                }
                            }
                          }
                      }
                      break;
                }
            }
            Console.Write(EMPTY);
            // Help and version output always end the process, with 2 when loud or 1 under -q. This
            // applies even to a plain --version.
            if (showExamples) {
              versionMessages(examples);
              if (loud) {
                Environment.Exit(ERROR);
              }
              else {
                Environment.Exit(OTHERWISE);
              }
            }
            if (noListing) {
              throughSubdirectories = false;
            }
            else {
                // argument still holds the pattern when no file follows. For example, -c 'no'
                // leaves argument as "'no'", which starts with a quote, so standard input is read.
                // An empty argument skips both checks, because IndexOf returns -1.
                index = argument.IndexOf(QUOTE);
                if (index == FOUND) {
                    noListing = true;
                    standardInput = true;
                }
                // A leading hyphen means the argument matched no option. If such a file can be
                // opened, it is listed and searched. Otherwise standard input is read.
                index = argument.IndexOf(HYPHEN);
                if (index == FOUND) {
                    if (tryToOpenHyphenFile(argument)) {
                        deleteFileNameText();
                        newListShallBeProvided = true;
                        command = selected(dir, windows);
                        wildCards = argument;
                        if (command > FOUND && externalBatch) {
                            makeBatchFile(
                            throughSubdirectories,
                            argument,
                            fileNameListText
                            );
                        }
                    }
                    else {
                      noListing = true;
                      standardInput = true;
                    }
                }
            }
            // Patterns from -e go to patterns.txt one per line, and the search switches to -f
            // mode. For example, -e "[Ss]tone" "[Ee]arring" -e- poems.txt makes poems.txt the
            // single pattern first. Here the two stored patterns replace it, and poems.txt becomes
            // the file to list.
            if (regularExpressionCount > FOUND) {
                regularExpressions = regularExpressionWarehouse.ToString();
                try {
                    sw = new StreamWriter(PATTERNS_TEXT, NO_APPENDING, Encoding.Default);
                    sw.Write(regularExpressions);
                    sw.Close();
                } catch (IOException e) {
                    if (loud) {
                      Console.Error.WriteLine(e.ToString());
                      Environment.Exit(ERROR);
                    }
                    else {
                      Environment.Exit(OTHERWISE);
                    }
                }
                listOfPatterns = true;
                regularExpressionText = PATTERNS_TEXT;
                if (! noListing) {
                    deleteFileNameText();
                    newListShallBeProvided = true;
                    command = selected(dir, windows);
                    wildCards = argument;
                    if (command > FOUND && externalBatch) {
                      makeBatchFile(
                      throughSubdirectories,
                      argument,
                      fileNameListText
                      );
                    }
                }
            }
            return argument;
        }

        /// <summary>
        /// Only the first line counts. An empty file yields null and falls back to ": ".
        /// </summary>
        private string obtainSeparatorFromFile(string fileName) {
            string obtained = COLON_GAP;
            try {
                StreamReader sr = new StreamReader(fileName, Encoding.Default);
                obtained = sr.ReadLine();
                if (obtained == null) {
                  obtained = COLON_GAP;
                }
                sr.Close();
            } catch (IOException e) {
                if (loud) {
                  Console.Error.WriteLine(e.ToString());
                }
                preparingSeparateText();
            }
            return obtained;
        }

        /// <summary>
        /// Expands one clustered short option into separate ones. For example, "-curj" becomes
        /// "-c", "-u", "-r", "-j". Exact option strings, arguments starting with "--", arguments
        /// whose third character is a digit such as "-A2", and non-option arguments are copied
        /// unchanged.
        /// </summary>
        public string[] singleCharacterParameters(string[] arguments) {
            bool blendingOptionParameters = false;
            int d;
            int length = arguments.Length;
            int parameterLength = CP_SIZE;
            int n = FOUND;
            // The result has 50 slots per argument. Unused slots stay null, and commandLine's loop
            // stops at the first one.
            int numberOfCharacters = 50 * length;
            string character = EMPTY;
            string parameter = EMPTY;
            string[] blendingParameters = new string[numberOfCharacters];
            for (int i = FOUND; i < length; ++i) {
                // An empty argument stops the copying, so nothing after it reaches commandLine.
                if (n >= numberOfCharacters || string.IsNullOrEmpty(arguments[i])) {
                  break;
                }
                if (ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_END.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (ADDITIONAL_REGULAR_EXPRESSION_SEQUENCE_START.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (KANJI_EUC_JP.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (KANJI_SHIFT_JIS.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (KANJI_UTF_8.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (KANJI_WINDOWS31J.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (NO_BATCH.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (NO_PATH.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else if (SPECIAL_FILE_NAME.CompareTo(arguments[i]) == FOUND) {
                  blendingParameters[n++] = arguments[i];
                }
                else {
                    character = arguments[i].Substring(FOUND, OTHERWISE);
                    if (HYPHEN.CompareTo(character) == FOUND) {
                        parameter = arguments[i].Substring(OTHERWISE);
                        parameterLength = parameter.Length;
                        if (parameterLength == OTHERWISE) {
                          blendingParameters[n++] = arguments[i];
                        }
                        else {
                            character = arguments[i].Substring(OTHERWISE, OTHERWISE);
                            if (HYPHEN.CompareTo(character) == FOUND) {
                              blendingParameters[n++] = arguments[i];
                            }
                            else {
                                // A digit as the third character marks a numeric option such as
                                // "-T20" or "-m3". It is kept whole so Numbered can read the
                                // number.
                                character = arguments[i].Substring(CP_SIZE, OTHERWISE);
                                d = N_0TO9.IndexOf(character);
                                if (d >= FOUND) {
                                  blendingParameters[n++] = arguments[i];
                                }
                                else if (! blendingOptionParameters) {
                                    for (int j = FOUND; j < parameterLength; ++j) {
                                        character = parameter.Substring(j, OTHERWISE);
                                        blendingParameters[n++] = HYPHEN + character;
                                    }
                                    blendingOptionParameters = true;
                                }
                            }
                        }
                    }
                    else {
                      blendingParameters[n++] = arguments[i];
                    }
                }
            }
            return blendingParameters;
        }

        /// <summary>
        /// Removes one pair of surrounding single quotes, and with beginningEnd true anchors the
        /// pattern. commandLine never passes an empty string here, because its loop stops at the
        /// first empty argument.
        /// </summary>
        private static string trimming(string a, bool beginningEnd) {
            int length = a.Length;
            int pointOfEnd = length - OTHERWISE;
            int subtraction = length - CP_SIZE;
            string pointOfTheBeginning = a.Substring(FOUND, OTHERWISE);
            string pointOfTheEnd = a.Substring(pointOfEnd, OTHERWISE);
            string trimmed = a;
            // For example, "'no'" becomes "no". For the six characters \'no\', the two-character
            // ends both match, and the result is a.Substring(1, 3) + "'" = "'no'".
            if (QUOTE.CompareTo(pointOfTheEnd) == FOUND) {
                if (QUOTE.CompareTo(pointOfTheBeginning) == FOUND) {
                    trimmed = a.Substring(OTHERWISE, subtraction);
                }
                else {
                    pointOfTheBeginning = a.Substring(FOUND, CP_SIZE);
                    pointOfTheEnd = a.Substring(subtraction, CP_SIZE);
                    if (YEN_QUOTE.CompareTo(pointOfTheEnd) == FOUND && YEN_QUOTE.CompareTo(pointOfTheBeginning) == FOUND) {
                        trimmed = a.Substring(OTHERWISE, subtraction - OTHERWISE) + QUOTE;
                    }
                }
            }
            // "^abc" becomes "^abc$" and "abc$" becomes "^abc$", while text with both anchors is
            // unchanged. Any other text is wrapped, so "Hope." becomes "^(Hope.)$". The
            // parentheses keep an alternation such as a|b anchored on both sides.
            if (beginningEnd) {
                length = trimmed.Length;
                pointOfEnd = length - OTHERWISE;
                pointOfTheBeginning = trimmed.Substring(FOUND, OTHERWISE);
                pointOfTheEnd = trimmed.Substring(pointOfEnd, OTHERWISE);
                if (CARET.CompareTo(pointOfTheBeginning) == FOUND) {
                    if (DOLLAR.CompareTo(pointOfTheEnd) != FOUND) {
                      trimmed += DOLLAR;
                    }
                }
                else if (DOLLAR.CompareTo(pointOfTheEnd) == FOUND) {
                  trimmed = CARET + trimmed;
                }
                else {
                  trimmed = CARET_PARENTHESIS + trimmed + CLOSE_DOLLAR;
                }
            }
            return trimmed;
        }
    }
}
