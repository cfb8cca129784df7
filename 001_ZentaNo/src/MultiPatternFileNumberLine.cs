/*
 * Prints each line that the selection over several patterns accepts, prefixed by label or file
 * name, separator, 1-based line number and separator. The constructor compiles each pattern into
 * the compiled array, which starts filled with the regex built from BELL. A pattern that fails to
 * compile, or that the loop never reaches, keeps that regex, and each failed pattern is passed to
 * plus. The reading overloads test each line against the array through the inherited selecting and
 * print it at most once.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
	public class MultiPatternFileNumberLine : Perusable {
		private int               patternCount;
		private Regex             bellCompiled;
		private Regex[]           compiled;
		private string[]          pattern;

		public MultiPatternFileNumberLine(string[] pn, bool insensitive) {
			case_sensitive = ! insensitive;
			compiling(BELL);
			// x is read right after a compiling call, so the call must come first: here x holds
			// the BELL regex, and in the loop below it holds each pattern's own regex.
			bellCompiled = x;
			error = "";
			patternCount = pn.Length;
			compiled = Enumerable.Repeat(bellCompiled, patternCount).ToArray();
			pattern = new string[patternCount];
			try {
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch (ArgumentException e) {
				Error.handler(e.ToString());
				plus("ArgumentException e96");
			}
			// After 40 failures the loop stops; the remaining slots keep the BELL regex.
			int unableToCompiledPatterns = 0;
			for (int j = 0; j < patternCount && unableToCompiledPatterns < MANY_TIMES; j++) {
				if (compiling(pattern[j])) {
					compiled[j] = x;
				} else {
					compiled[j] = bellCompiled;
					plus("/" + pattern[j] + "/");
					++unableToCompiledPatterns;
				}
			}
			// Once MANY_TIMES patterns have failed, patternCount is set to that number; the
			// compiled array keeps its full length.
			if (unableToCompiledPatterns == MANY_TIMES) {
				patternCount = MANY_TIMES;
			}
		}
		public override bool reading() {
			bool   found_lines = false;
			string label       = this.label + separator;
			string line;
			int    serial;
			try {
				serial = 1;
				while ((line = Console.ReadLine()) != null) {
					foreach (Regex c in compiled) { 
						// With inverted set, a line is printed only when no pattern matches it.
						if (selecting(compiled, c, line)) {
							found_lines = true;
							Console.Write(label);
							Console.Write(serial);
							Console.Write(separator);
							Console.WriteLine(line);
							// break stops a line that several patterns select from being printed
							// more than once.
							break;
						}
					}
					// serial advances for every line, printed or not.
					serial += 1;
				}
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e93");
			}
			return found_lines;
		}
		public override bool reading(string fileName) {
			bool found_lines = false;
			string label = fileName + separator;
			string line;
			int serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, Encoding.Default);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					foreach (Regex c in compiled) { 
						if (selecting(compiled, c, line)) {
							found_lines = true;
							Console.Write(label);
							Console.Write(serial);
							Console.Write(separator);
							Console.WriteLine(line);
							break;
						}
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e94");
			}
			return found_lines;
		}
		public override bool reading(string fileName, Encoding encoding) {
			bool found_lines = false;
			string label = fileName + separator;
			string line;
			int serial;
			try {
				StreamReader perusalSource = new StreamReader(fileName, encoding);
				serial = 1;
				while ((line = perusalSource.ReadLine()) != null) {
					foreach (Regex c in compiled) { 
						if (selecting(compiled, c, line)) {
							found_lines = true;
							Console.Write(label);
							Console.Write(serial);
							Console.Write(separator);
							Console.WriteLine(line);
							break;
						}
					}
					serial += 1;
				}
				perusalSource.Close();
			} catch (IOException e) {
				Error.handler(e.ToString());
				plus("IOException e95");
			}
			return found_lines;
		}
	}
}
