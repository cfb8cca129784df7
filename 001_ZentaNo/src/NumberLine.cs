/*
 * Prints each selected line as its 1-based line number, the separator and the text, with no source
 * name, and returns whether any line was printed. A line is selected when x matches it or, with
 * inverted set, when it does not. The overloads read standard input, a file in Encoding.Default,
 * or a file in a given encoding; an IOException goes to Error.handler and plus.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
	public class NumberLine : Perusable {

		public NumberLine(string re, bool insensitive) {
			case_sensitive = ! insensitive;
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		public override bool reading() {
			bool   found_lines = false;
			string line;
			int    serial;
			try {
				serial = 1;
				while ((line = Console.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						found_lines = true;
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					// serial counts every line read, so with separator ':' a match on the fifth
					// line prints as 5:text, whatever came before it.
					serial += 1;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e83");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool   found_lines = false;
			string line;
			int    serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						found_lines = true;
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e84");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool   found_lines = false;
			string line;
			int    serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						found_lines = true;
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e85");
			}
			return found_lines;
		}
	}
}
