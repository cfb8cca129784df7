/*
 * Prints selected lines with their 1-based line number and the separator, but stops once
 * maximumLineCount lines have been printed. A line is selected when x matches it or, with inverted
 * set, when it does not. Each reading overload returns true when at least one line was printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
	public class NumberLineLimited : Perusable {
		private int maximumLineCount;

		/// <summary>
		/// The int parameter m hides the inherited Match field m only inside this constructor; the
		/// reading methods use the field.
		/// </summary>
		public NumberLineLimited(string re, int m, bool insensitive) {
			case_sensitive = ! insensitive;
			maximumLineCount = m;
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		public override bool reading() {
			bool   found_lines = false;
			int    lineCount = 0;
			string line;
			try {
				int    lineNumber = 1;
				while (lineCount < maximumLineCount && (line = Console.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.Write(lineNumber);
						Console.Write(separator);
						Console.WriteLine(line);
						++lineCount;
					}
					++lineNumber;
				}
				if (lineCount > 0) {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e121");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool   found_lines = false;
			int    lineCount = 0;
			string line;
			try {
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				int    lineNumber = 1;
				while (lineCount < maximumLineCount && (line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.Write(lineNumber);
						Console.Write(separator);
						Console.WriteLine(line);
						++lineCount;
					}
					++lineNumber;
				}
				perusalSource.Close();
				if (lineCount > 0) {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e122");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool   found_lines = false;
			int    lineCount = 0;
			string line;
			try {
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				int    lineNumber = 1;
				while (lineCount < maximumLineCount && (line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.Write(lineNumber);
						Console.Write(separator);
						Console.WriteLine(line);
						++lineCount;
					}
					++lineNumber;
				}
				perusalSource.Close();
				if (lineCount > 0) {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e123");
			}
			return found_lines;
		}
	}
}
