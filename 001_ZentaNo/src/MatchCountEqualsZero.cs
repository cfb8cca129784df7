/*
 * Prints the name of a source in which no line is selected, where a line is selected when x
 * matches it or, with inverted set, when it does not. Each reading overload counts selected lines
 * to the end of standard input or the file, and only then prints the label field or the file name,
 * and only if the count is zero.
 */
using System;
using System.IO;
using System.Text;

namespace ZentaNo {
	public class MatchCountEqualsZero : Perusable {

		public MatchCountEqualsZero(string re, bool insensitive) {
			case_sensitive = ! insensitive;
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		public override bool reading() {
			bool   found_lines = false;
			string label       = this.label;
			string line;
			int    count;
			try {
				count = 0;
				while ((line = Console.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						count += 1;
					}
				}
				// The return value runs opposite to the output: true means at least one line was
				// selected and nothing was printed, while false means the name was printed or the
				// read failed with an IOException.
				if (count == 0) {
					Console.WriteLine(label);
				} else {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e62");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool found_lines = false;
			string line;
			try {
				int count = 0;
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						count += 1;
					}
				}
				perusalSource.Close();
				if (count == 0) {
					Console.WriteLine(fileName);
				} else {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e63");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool found_lines = false;
			string line;
			try {
				int count = 0;
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						count += 1;
					}
				}
				perusalSource.Close();
				if (count == 0) {
					Console.WriteLine(fileName);
				} else {
					found_lines = true;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e64");
			}
			return found_lines;
		}
	}
}
