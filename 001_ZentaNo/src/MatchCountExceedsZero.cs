/*
 * Prints, for each source with at least one selected line, its label or file name, the separator
 * and the number of selected lines; a source with none prints nothing. A line is selected when x
 * matches it or, with inverted set, when it does not. Every line is read before the count is
 * printed, and each overload returns true exactly when a count was printed.
 */
using System;
using System.IO;
using System.Text;

namespace ZentaNo {
	public class MatchCountExceedsZero : Perusable {

		public MatchCountExceedsZero(string re, bool insensitive) {
			case_sensitive = ! insensitive;
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		public override bool reading() {
			bool   found_lines = false;
			string label       = this.label + separator;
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
				if (count > 0) {
					found_lines = true;
					Console.WriteLine(label + count.ToString());
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e17");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool found_lines = false;
			try {
				int count = 0;
				string label = fileName + separator;
				string line;
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						count += 1;
					}
				}
				perusalSource.Close();
				// Example: three selected lines in a.txt print a.txt, the separator and 3 on one
				// line, and the method returns true; zero selected lines print nothing and return
				// false.
				if (count > 0) {
					found_lines = true;
					Console.WriteLine(label + count.ToString());
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e18");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool found_lines = false;
			try {
				int count = 0;
				string label = fileName + separator;
				string line;
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						count += 1;
					}
				}
				perusalSource.Close();
				if (count > 0) {
					found_lines = true;
					Console.WriteLine(label + count.ToString());
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e57");
			}
			return found_lines;
		}
	}
}
