/*
 * Prints each selected line of one source as label, separator, 1-based line number, separator and
 * line text, and reports whether any line was printed. A line is selected when the regex x matches
 * it, or, with inverted set, when it does not. The constructor compiles the pattern through the
 * inherited compiling and leaves a message in error when that fails. The three reading overloads
 * read standard input under the label field, a named file in Encoding.Default, or a named file in
 * a given encoding. On an IOException the method reports through Error.handler and plus and
 * returns what it had found so far.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
	public class FileNumberLine : Perusable {

		public FileNumberLine(string re, bool insensitive) {
			case_sensitive = ! insensitive;
			if (compiling(re)) {
				error = "";
			} else {
				error = "compiling(re): /" + re + "/";
			}
		}
		public override bool reading() {
			bool   foundLines = false;
			string label      = this.label  + separator;
			string line;
			int    serial;
			try {
				serial = 1;
				while ((line = Console.ReadLine()) != null) {
					m = x.Match(line);
					// inverted XOR m.Success: false with a match prints the line, and true with no
					// match prints it.
					if (inverted ^ m.Success) {
						foundLines = true;
						Console.Write(label);
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					// serial counts every line read, printed or not, so a printed number is the
					// line's position in its source.
					serial += 1;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e90");
			}
			return foundLines;
		}
		public override bool reading(string fileName) {
			bool foundLines = false;
			string label = fileName + separator;
			string line;
			int serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						foundLines = true;
						Console.Write(label);
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e91");
			}
			return foundLines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool foundLines = false;
			string label = fileName + separator;
			string line;
			int serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					m = x.Match(line);
					if (inverted ^ m.Success) {
						foundLines = true;
						Console.Write(label);
						Console.Write(serial);
						Console.Write(separator);
						Console.WriteLine(line);
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e92");
			}
			return foundLines;
		}
	}
}
