/*
 * Uses a file named ACE in the working directory as a start marker. If it already exists with a
 * non-empty first line, the program quits. Otherwise a space is written into it. Command-line
 * options are then handled: -p opens a PDF and -V or -VC write version.txt, and each of these
 * deletes ACE and exits. Any other arguments are collected, but Main discards the array before
 * running Form1.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace SideAce
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			checkAceSize();
			command_line_info();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}

		public static bool checkAceSize() {
			bool condition = true;
			try {
				// A missing ACE file throws FileNotFoundException, which is an IOException. In
				// that case condition becomes false, but the marker is still created below.
				StreamReader ACE = new StreamReader("ACE", System.Text.Encoding.Default);
				string line = ACE.ReadLine();
				if (line == null) {
					ACE.Close();
				} else {
					if (line.Length > 0) {
						ACE.Close();
						// A non-empty first line, such as the space this method writes, ends the
						// process at once.
						Environment.Exit(0);
					} else {
						ACE.Close();
					}
				}
			} catch ( IOException ioe ) {
				condition = false;
				Error.handler( ioe.ToString() );
			}
			try {
				StreamWriter ACE = File.CreateText("ACE");
				ACE.Write(" ");
				ACE.Close();
			} catch ( IOException ioe ) {
				condition = false;
				Error.handler( ioe.ToString() );
			}
			return condition;
		}
		private static bool deleteACE() {
			bool condition = true;
			try {
				File.Delete("ACE");
			} catch ( IOException ioe ) {
				condition = false;
				Error.handler( ioe.ToString() );
				Console.Error.WriteLine("IOException e10");
			}
			return condition;
		}
		public static string[] command_line_info() {
			int a = 0;
			int index;
			 string[] arguments = Environment.GetCommandLineArgs();
			string[] arg = new string[20] {
				"","","","","","","","","","",
				"","","","","","","","","","" };
			foreach (string argument in arguments)
			{
				// At most 20 arguments are kept, and anything after that, including options, is
				// ignored.
				if (a >= arg.Length) {
					break;
				}
				// Skips any argument that contains the executable name, such as the program path
				// that GetCommandLineArgs puts first.
				index = argument.IndexOf("SideAce.exe");
				if (index < 0) {
					switch ( argument ) {
					case "-p":
						Process AcePDF = new Process();
						AcePDF.StartInfo.FileName = "C:\\ZentaNo\\ZentaNo.pdf";
						// A missing manual, or one with no program to open it, still lets ACE go.
						try {
							AcePDF.Start();
						} catch ( System.ComponentModel.Win32Exception we ) {
							Error.handler( we.ToString() );
						}
						// Removes the marker before exiting so the next start is not stopped by
						// checkAceSize.
						deleteACE();
						Environment.Exit(0);
						break;
					case "-VC":
						versionText( true );
						deleteACE();
						Environment.Exit(0);
						break;
					case "-V":
						versionText( false );
						deleteACE();
						Environment.Exit(0);
						break;
					default:
							arg[a++]=argument;
							break;
					}
				}
			}
			return arg;
		}

		/// <summary>
		/// Overwrites version.txt. When comments is true, a note follows each option.
		/// </summary>
		public static void versionText( bool comments ) {
			StreamWriter vrs = File.CreateText("version.txt");
			vrs.Write("SideAce C# Version ");
			vrs.WriteLine(1.01);
			vrs.WriteLine("");
			if ( comments ) {
				vrs.WriteLine("SideAce -c4   # Move the SideAce window to Corner-4 ");
				vrs.WriteLine("SideAce -e2   # 1: EUC-JP. 2: Shift_JIS. 3: UTF-8 ");
				vrs.WriteLine("SideAce -p    # PDF help ");
				vrs.WriteLine("SideAce -V    # version ");
				vrs.WriteLine("SideAce -VC   # version with comments ");
			} else {
				vrs.WriteLine("SideAce -c4   ");
				vrs.WriteLine("SideAce -e2   ");
				vrs.WriteLine("SideAce -p    ");
				vrs.WriteLine("SideAce -V    ");
				vrs.WriteLine("SideAce -VC   ");
			}
			vrs.Close();
		} 

	}
}
