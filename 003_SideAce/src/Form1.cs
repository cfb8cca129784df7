/*
 * Shows a text file named ACE from the working directory in a resizable window and writes it back
 * or deletes it when the window closes. On load, the form fills the encoding table, reads the
 * command-line corner and encoding numbers, reads the file and places itself on the primary
 * screen. A 300 ms timer compares the file's last-write stamp with the one stored in written and
 * reloads the file whenever it changes. Each line is clipped to the text box's column count and
 * only the first header lines are shown. ACE_shall_disappear decides on closing whether the file
 * is deleted or rewritten from items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SideAce
{
    public partial class Form1 : Form
    {
        /***********************************************
         * 
         *      Some kind of numerical value.
         * 
        ***********************************************/
        const byte NEW_LINE = 10;
        const double BOTTOM_ROW = 26.0F;
        const double UPPER_LIMIT = 81.0F;
        const double VERSION = 1.01;
        const int ASCII_SIZE = 1;
        const int BORDER = 38;
        const int BUTTON_HEIGHT = 34;
        const int BUTTON_WIDTH = 68;
        const int DIAGONAL = 3;
        const int ENCODE_UTF_8 = 3;
        const int KEYBOARD_FOCUS = 700;
        const int GRIP_WIDTH = 21;
        const int HEAD = 130;
        const int KANJI_SIZE = 2;
        const int MAIN_HEIGHT = 555 - 64;
        const int MAIN_WIDTH = 677;
        const int MANY_TIMES = 30;
        const int MANY_TIMES_1 = MANY_TIMES - 1;
        const int MENU_HEIGHT = 26;
        const int NON_SAMPLING_PERIOD = 300;
        const int NOT_CONVERTED = -1;
        const int PLUS_SIZE = 1;
        const int SLOW = 500;
        const int STATUS_BAR_HEIGHT = 23;
        const int TASK_BAR_HEIGHT = 43;

        /***********************************************
         * 
         *      All kind of strings.
         * 
        ***********************************************/
        const string ACE = "ACE";
        const string ACE_TEMP = @"C:\ZentaNo\ACE.tmp";
        const string ASCII = " !\"#$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";
        const string COLON = @":";
        const string CORNER = "-c";
        const string CRLF = "\r\n";
        const string EMPTY = "";
        const string ENCODE = "-e";
        const string ERROR_TEXT = "error.txt";
        const string EUC_JP = "EUC-JP";
        const string GAP = " ";
        const string KATAKANA = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
        const string MS932 = "MS932";
        const string PLUS = "+";
        const string SHIFT_JIS = "Shift_JIS";
        const string UTF_8 = "UTF-8";

        /// <summary>
        /// True on Exit, F3 and by default, so closing deletes ACE; Leave, or thirty failed
        /// reloads, set it false so closing rewrites ACE instead.
        /// </summary>
        private bool ACE_shall_disappear = true;
        /// <summary>
        /// Maps the encoding names held in the encoding field to Encoding objects; writeAce looks
        /// its argument up here, so every name it is given must be added in Form1_Load first.
        /// </summary>
        private Dictionary<string, Encoding> d = new Dictionary<string, Encoding>();
        private Encoding FILE_ENCODING = Encoding.Default;
        /// <summary>
        /// Last-write stamp from the previous watchACE call; it starts at 0, so the first timer
        /// tick reloads the file unless the stamp is also 0.
        /// </summary>
        private int written;
        private int cornerNumber = DIAGONAL;
        private int encodeNumber = ENCODE_UTF_8;
        private int header = HEAD;
        private int upperLimit = (int)UPPER_LIMIT;
        /// <summary>
        /// Every line from the last successful read, unclipped; this, not the text box, is what
        /// writeAce saves.
        /// </summary>
        private List<string> items = new List<string>();
        private string encoding = UTF_8;
        private string ASCII_KATAKANA = ASCII + KATAKANA;
        private string CURRENT_DIRECTORY;

        public Form1()
        {
            InitializeComponent();
        }

        private void versionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Version v = new Version();
            v.setVersion(VERSION.ToString());
            v.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ACE_shall_disappear = true;
            Close();
        }

        private void leaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ACE_shall_disappear = false;
            Close();
        }
        
        private void eUCJPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            encoding = EUC_JP;
            toolStripStatusLabel1.Text = encoding;
        }

        private void shiftJISToolStripMenuItem_Click(object sender, EventArgs e)
        {
            encoding = SHIFT_JIS;
            toolStripStatusLabel1.Text = encoding;
        }

        private void uTF8ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            encoding = UTF_8;
            toolStripStatusLabel1.Text = encoding;
        }

        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                ACE_shall_disappear = true;
                Close();
            }
            else if (e.KeyCode == Keys.F5)
            {
                standardHandler();
            }

        }

        public bool readAce(Encoding encoding)
        {
            bool flag = false;
            // One column is held back so the "+" marker that fixedWidthFontScreenLinePlus appends
            // still fits within upperLimit.
            int limit = this.upperLimit - PLUS_SIZE;
            StringBuilder sb = new StringBuilder();
            string text;
            StreamReader sr = null;

            try
            {
                sr = new StreamReader(
                    path: ACE, encoding: encoding);

                // Cleared only after the file opens, so a failed open leaves the previous lines in
                // place for a later write.
                items.Clear();

                int count = PLUS_SIZE;
                while (true)
                {
                    text = sr.ReadLine();
                    if (text == null) break;

                    items.Add(text);

                    text = fixedWidthFontScreenLinePlus(text, limit);

                    // count starts at 1, so exactly header lines are shown, but every line is
                    // still added to items.
                    if (count <= this.header) 
                    {
                        sb.Append(text);
                        sb.Append(CRLF);
                    }
                    count++;
                }
                sr.Close();
                textBox1.Text = sb.ToString();
                flag = true;
                this.textBox1.SelectionStart = 0;
                this.textBox1.SelectionLength = 0;
            }
            catch (IOException e)
            {
                // Other exception types are not caught here and reach the caller; IOException
                // includes a missing file, which makes the method return false.
                if (sr != null) sr.Close();
                Error.handler(e.ToString());
            }

            return flag;
        }

        private bool writeAce(string encoded)
        {
            bool flag = true;
            byte[] bytes;
            // Throws if encoded is not a key of d; the three encoding menu items and Form1_Load
            // only ever set names that are keys.
            Encoding encoding = d[encoded];

            try
            {
                FileStream fs = new FileStream(
                    path: ACE, mode: FileMode.Create);
                foreach (string text in items)
                {
                    bytes = encoding.GetBytes(text);
                    fs.Write(bytes, 0, bytes.Length);
                    // Each line ends with a single line-feed byte; Encoding.GetBytes adds no
                    // byte-order mark.
                    fs.WriteByte(NEW_LINE);
                }
                fs.Close();
            }
            catch (IOException e)
            {
                flag = false;
                Error.handler(e.ToString());
            }

            return flag;
        }

        /***********************************************
         * 
         *      Columns of text field.
         * 
        ***********************************************/
        private int columns(int x)
        {
            double left_edge = 639.0;
            double left = x - BORDER;
            // Maps window width to text columns: the standard width 677 gives (677 - 38) * 81 /
            // 639 = 81 columns.
            double rate = left * UPPER_LIMIT / left_edge;

            return (int)rate;
        }

        /***********************************************
         * 
         *      Rows of text field.
         * 
        ***********************************************/
        private int rows(int y)
        {
            double top_value = 361.0F;
            double top = y - HEAD;
            // Maps window height to visible rows: the standard height 491 gives (491 - 130) * 26 /
            // 361 = 26 rows.
            double rate = top * BOTTOM_ROW / top_value;

            return (int)rate;
        }

        /***********************************************
         * 
         *      Conversion string to integer.
         * 
        ***********************************************/
        private int sequence_to_integer(string s)
        {
            // Returns -1 when s is not a number, and also writes the input in parentheses plus the
            // exception text to error.txt in the current directory.
            int t = NOT_CONVERTED;
            try
            {
                t = Convert.ToInt32(s);
            }
            catch (FormatException e)
            {
                StreamWriter sw = File.CreateText(ERROR_TEXT);
                sw.Write(@"(");
                sw.Write(s);
                sw.WriteLine(@")");
                sw.WriteLine(e.ToString());
                sw.Close();
            }
            return t;
        }

        /**********************************************************
        * 
        * Whether or not ACE shall refresh the text field.
         * 
        **********************************************************/
        private int watchACE()
        {
            DateTime dt = File.GetLastWriteTime(ACE);
            int position, previous;

            int seconds = 0;

            // 2023/09/22 16:06:42
            string s = dt.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

            //  "22" のみを切り出します
            string day = s.Substring(8, 2);

            // The day/hour/minute/second fields are cut from the fixed layout above, whatever the
            // current culture, so the offsets 8 and 11 always fall on the day and the hour.
            position = s.IndexOf(GAP);
            // previous now points just past the space, which is offset 11, the same start the hour
            // cut uses.
            previous = position + PLUS_SIZE;

            position = s.IndexOf(COLON);
            string hour = s.Substring(11, position - previous);
            previous = position + PLUS_SIZE;

            position = s.LastIndexOf(COLON);
            string min = s.Substring(previous, position - previous);
            previous = position + PLUS_SIZE;

            // "42" のみを切り出します
            string sec = s.Substring(previous);

            // Day field 22 and time 16:06:42 give 22*86400 + 16*3600 + 6*60 + 42 = 1958802
            // seconds.
            int custom_sec = sequence_to_integer(sec);
            int custom_min = 60*sequence_to_integer(min);
            int custom_hour = 3600* sequence_to_integer(hour);
            int custom_day = 86400* sequence_to_integer(day);

            seconds = custom_day + custom_hour + custom_min + custom_sec;

            // Any change of the stamp, newer or older, triggers a reload with FILE_ENCODING, not
            // the encoding chosen in the menu.
            if (seconds != written)
            {
                // Up to 30 tries, sleeping 500 ms after each failed one on the UI thread, so the
                // window stops responding for up to about 15 seconds.
                for(int index=0; index < MANY_TIMES; index++)
                {
                    if (readAce(encoding: FILE_ENCODING)) 
                        break;
                    if (index == MANY_TIMES_1)
                    {
                        // After the last failed try the form closes with the rewrite path, so the
                        // lines held in items from the last good read are saved back.
                        this.ACE_shall_disappear = false;
                        Close();
                    }
                    System.Threading.Thread.Sleep(SLOW);
                }
            }
            // The caller stores this in written so the next tick compares against it.
            return seconds;
        }

        /***********************************************
        * 
        *      Fixed width font's screen line plus.
        * 
        ***********************************************/
        private string fixedWidthFontScreenLinePlus(string line, int limit)
        {
            int length = line.Length;
            int size;
            int sum = 0;

            string word = EMPTY;
            string sequence = EMPTY;

            // Each UTF-16 unit is looked up on its own: printable ASCII and half-width katakana
            // count one column, anything else two.
            for (int index = 0; index < length; index++)
            {
                word = line.Substring(index, ASCII_SIZE);
                size = ASCII_KATAKANA.IndexOf(word);
                if (size >= 0)
                {
                    sum++;
                }
                else
                {
                    sum += KANJI_SIZE;
                }
                // With limit 5, "ab" plus two kanji plus "c" sums 1, 2, 4, 6; at 6 the loop stops
                // and returns "ab", the first kanji and "+".
                if (sum > limit)
                {
                    sequence += PLUS;
                    break;
                }

                sequence += word;
            }

            return sequence;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.KeyPreview = true;

            CURRENT_DIRECTORY = Directory.GetCurrentDirectory();
            this.toolStripStatusLabel1.Text = CURRENT_DIRECTORY;

            // The table must be filled before any write can happen, since writeAce indexes it.
            d.Add(key: EUC_JP, value: Encoding.GetEncoding(name: @"euc-jp"));
            d.Add(key: MS932, value: Encoding.Default);
            d.Add(key: SHIFT_JIS, value: Encoding.GetEncoding(name: @"shift_jis"));
            d.Add(key: UTF_8, value: Encoding.UTF8);

            commandLine();
            // This first read uses the initial header of 130 and 81 columns; the sizes computed
            // below only apply from the next reload.
            this.readAce(encoding: FILE_ENCODING);

            this.header = rows(Height);
            this.upperLimit = columns(Width);

            // Needs cornerNumber from commandLine, so commandLine must run first.
            this.cornerHandler();

            // 1 selects EUC-JP and 2 Shift_JIS; 3 and any other number fall back to UTF-8, the
            // encoding used when writing on close.
            switch (encodeNumber)
            {
                case 1:
                    this.encoding = EUC_JP;
                    break;
                case 2:
                    this.encoding = SHIFT_JIS;
                    break;
                case ENCODE_UTF_8:
                    this.encoding = UTF_8;
                    break;
                default:
                    this.encoding = UTF_8;
                    break;
            }

            this.timer1.Interval = NON_SAMPLING_PERIOD;
            this.timer1.Enabled = true;

            // Overrides the 500 ms set in the designer; timer2 fires once, focuses the button and
            // turns itself off.
            this.timer2.Interval = KEYBOARD_FOCUS;
            this.timer2.Enabled = true;
        }

        private void commandLine()
        {
            int index;

            Numbered pv;

            string[] param = Program.command_line_info();

            // Every argument is checked; a later "-c" or "-e" argument overrides an earlier one.
            foreach (string v in param)
            {
                index = v.IndexOf(CORNER);
                if (index >= 0)
                {
                    pv = new Numbered(v);
                    // The number is kept only if the parsed parameter is exactly "-c"; otherwise
                    // cornerNumber falls back to 3 and the same argument is then checked for "-e".
                    this.cornerNumber = pv.number();

                    if (CORNER == pv.parameter())
                    {
                        continue;
                    }
                    this.cornerNumber = DIAGONAL;
                }

                index = v.IndexOf(ENCODE);
                if (index >= 0)
                {
                    pv = new Numbered(v);
                    this.encodeNumber = pv.number();
                    // Likewise the number is dropped in favour of 3 unless the parameter is
                    // exactly "-e".
                    if (ENCODE != pv.parameter())
                    {
                        this.encodeNumber = ENCODE_UTF_8;
                    }
                }
            }
        }

        private void cornerHandler()
        {
            int borderTop = -TASK_BAR_HEIGHT;
            int mainHeight, mainWidth;

            Rectangle resolution = Screen.PrimaryScreen.Bounds;

            // The task bar height is subtracted so the bottom corners stay above it.
            mainHeight = resolution.Height + borderTop;
            mainWidth = Screen.PrimaryScreen.Bounds.Width;

            // 1 top-left, 2 top-right, 3 bottom-right, 4 bottom-left, anything else centred; on a
            // 1920x1080 screen the standard 677x491 window at corner 3 lands at Left 1243, Top
            // 546.
            switch (this.cornerNumber)
            {
                case 1:
                    this.Left = 0;
                    this.Top = 0;
                    break;
                case 2:
                    this.Left = mainWidth - this.Width;
                    this.Top = 0;
                    break;
                case DIAGONAL:
                    this.Left = mainWidth - this.Width;
                    this.Top = mainHeight - this.Height;
                    break;
                case 4:
                    this.Left = 0;
                    this.Top = mainHeight - this.Height;
                    break;
                default:
                    this.Left = (mainWidth - this.Width) / 2;
                    this.Top = (mainHeight - this.Height) / 2;
                    break;
            }
        }

        private void layout()
        {
            this.textBox1.Left = 0;
            this.textBox1.Top = MENU_HEIGHT;
            this.textBox1.Width = ClientRectangle.Width;
            // The text box fills the space between menu and status bar; the Large button sits
            // above the status bar's right end.
            this.textBox1.Height = ClientRectangle.Height - MENU_HEIGHT - STATUS_BAR_HEIGHT;
            this.toolStripStatusLabel1.Width = this.statusStrip1.Width - GRIP_WIDTH;
            this.button1.Left = this.statusStrip1.Width - BUTTON_WIDTH;
            this.button1.Top = this.statusStrip1.Top - BUTTON_HEIGHT;
            // Recomputed on every resize, but the shown text only changes at the next reload.
            this.header = this.rows(Height);
            this.upperLimit = this.columns(Width);
        }

        private void largeHandler()
        {
            int borderTop = -TASK_BAR_HEIGHT;
            int mainHeight, mainWidth;

            Rectangle resolution = Screen.PrimaryScreen.Bounds;

            mainHeight = resolution.Height + borderTop;
            mainWidth = Screen.PrimaryScreen.Bounds.Width;

            // The window leaves the maximized or minimized state first so the size and position
            // below take effect; it then covers the primary screen except the task bar strip.
            this.WindowState = FormWindowState.Normal;
            this.Left = 0;
            this.Top = 0;
            this.Height = mainHeight;
            this.Width = mainWidth;
        }

        private void standardHandler()
        {
            this.WindowState = FormWindowState.Normal;
            // Back to 677 by 491, which gives 81 columns and 26 rows, then moved to the corner
            // chosen on the command line.
            this.Height = MAIN_HEIGHT;
            this.Width = MAIN_WIDTH;
            this.cornerHandler();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The returned stamp becomes the baseline for the next tick.
            written = this.watchACE();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            this.layout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.largeHandler();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            this.button1.Focus();
            this.timer2.Enabled = false;
        }

        private void largeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.largeHandler();
        }

        private void standardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.standardHandler();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ACE_shall_disappear) 
            {
                File.Delete(ACE);
            } 
            else 
            {
                // Writes items, the lines from the last read, in the encoding chosen in the menu
                // or by -e; edits made in the text box are not saved.
                writeAce(encoding);
            }
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
            // Replaces the displayed text with a single space; items and the file are untouched,
            // and the next reload shows the file again.
            textBox1.Text = GAP;
        }
    }
}
