/*
 * Collects up to 50 command-line arguments and, if -p is among them, starts a process for a fixed
 * document path and exits with 0. Otherwise it passes the collected arguments to Grep in a fixed
 * order, singleCharacterParameters, then commandLine, then run, and the result of run becomes the
 * exit code.
 */
using System;
using System.Diagnostics;

namespace ZentaNo {
	class Program {
		static void Main(string[] args) {

			int j = 0;
			string[] processed = new string[50] {
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", ""};

			foreach (string arg in args) {
				// Arguments after the fiftieth are ignored, including any -p.
				if (j >= processed.Length) {
					break;
				}
				switch (arg) {
						case "-p":
							Process process = new Process();
							process.StartInfo.FileName = "C:\\ZentaNo\\ZentaNo.pdf";
							process.Start();
							Environment.Exit(0);
							break;
					default:
						processed[j++] = arg;
						break;
				}
			}
			string[] nonEmpty = new string[j];
			try {
				Array.Copy(processed, 0, nonEmpty, 0, j);
			} catch (ArgumentException e) {
				Error.handler(e.ToString());
			}
			Grep g = new Grep();
			processed = g.singleCharacterParameters(nonEmpty);
			g.commandLine(processed);
			int result = g.run();
			Environment.Exit(result);
		}
	}
}
