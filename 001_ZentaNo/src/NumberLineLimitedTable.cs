/*
 * Prints up to maximumLineCount selected lines, each prefixed by its line number right-aligned in
 * a field of column characters and then the separator. The constructor builds wideSpace, a run of
 * column spaces from which separating cuts padding, and then compiles the pattern. As in
 * NumberLineLimited, the limit is tested before each ReadLine. A line is selected when x matches
 * it or, with inverted set, when it does not.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
	public class NumberLineLimitedTable : Perusable {
		private int    column;
		private int    maximumLineCount;
		private string wideSpace;

		public NumberLineLimitedTable(string re, int c, int m, bool insensitive) {
			case_sensitive = ! insensitive;
			column = c;
			maximumLineCount = m;
			wideSpace = "";
			for (int space = 0; space < column; ++space) {
				wideSpace += " ";
			}
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		private string separating(int lineNumber, string line) {
			string lineNumberDigits = lineNumber.ToString();
			int lineNumberDigitCount = lineNumberDigits.Length;
			int leadingSpaces = this.column - lineNumberDigitCount;
			string result;
			if (leadingSpaces > 0) {
				result = wideSpace.Substring(0, leadingSpaces) + lineNumberDigits + separator + line;
			} else {
				int digitsBeyondColumn = -leadingSpaces;
				result = lineNumberDigits.Substring(digitsBeyondColumn) + separator + line;
			}
			return result;
		}
		public override bool reading() {
			bool found_lines = false;
			int lineCount = 0;
			string line;
			try {
				int lineNumber = 1;
				while (lineCount < maximumLineCount && (line = Console.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.WriteLine(separating(lineNumber, line));
						++lineCount;
					}
					++lineNumber;
				}
				if (lineCount > 0) {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e124");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool found_lines = false;
			int lineCount = 0;
			string line;
			try {
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				int lineNumber = 1;
				while (lineCount < maximumLineCount && (line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.WriteLine(separating(lineNumber, line));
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
				plus("IOException e125");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool found_lines = false;
			int lineCount = 0;
			string line;
			try {
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				int lineNumber = 1;
				while (lineCount < maximumLineCount && (line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						Console.WriteLine(separating(lineNumber, line));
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
				plus("IOException e126");
			}
			return found_lines;
		}
	}
}
