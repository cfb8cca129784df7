/*
 * Rewrites a file-name list in place, keeping only names that match the regex which
 * WildCardToRegularExpression.converted produces from the wildcard argument. A line starting with
 * a dot is a directory header such as ./src/lib:, and any other line is a file name tested against
 * the regex. Matching names go into a buffer, and after reading the buffer replaces the whole list
 * file. adapting keeps names from every directory with full backslash paths. adaptingReducing and
 * closeSubdirectoryGate stop at the first subdirectory header and run adapting instead when
 * throughSubdirectories is true.
 */
using System;
using System.IO;
using System.Text; 
using System.Text.RegularExpressions;

namespace ZentaNo {
	class UnixNotationAdapter {
		private const bool   NO_APPENDING             = false;
		private const int    CURRENT_DIRECTORY_SIZE   = 1;
		private const int    SLASH_SIZE               = 1;
		private const string CURRENT_DIRECTORY        = ".";
		private const string DIRECTORY_NAME_END       = ":";
		private const string FILE_NAME_LIST_TEXT      = "fileName.txt";
		private const string NEW_LINE                 = "\r\n";
		private const string REGULAR_EXPRESSION_COLON = "Regular expression: ";
		private const string SEPARATOR                = "\\";
		private const string SLASH                    = "/";

		private bool   loud                              = true;
		private bool   showRegularExpression;
		private Regex  compiled;
		private string argument;
		private string fileNameListText                  = FILE_NAME_LIST_TEXT;
		private string USER_DIRECTORY;

		/// <summary>
		/// USER_DIRECTORY is taken from the current directory once, at construction, with a
		/// trailing backslash, and every path written later is built from it.
		/// </summary>
		public UnixNotationAdapter(string f, string a, bool l, bool s) {
			argument = a;
			fileNameListText = f;
			loud = l;
			showRegularExpression = s;
			USER_DIRECTORY = Directory.GetCurrentDirectory() + SEPARATOR;
		}
		/// <summary>
		/// Compiles re into the compiled field, ignoring case unless case_sensitive is set. An
		/// invalid pattern throws ArgumentException, which is reported and turned into false, and
		/// compiled is left as it was.
		/// </summary>
		private bool fileExpressedAsRegularExpression(string re, bool case_sensitive) {
			bool perfect = true;
			try {
				if (case_sensitive) {
					compiled = new Regex(re);
				} else {
					compiled = new Regex(re, RegexOptions.IgnoreCase);
				}
			} catch (ArgumentException e) {
				Error.handler(e.ToString());
				if (loud) {
					Console.Error.WriteLine("ArgumentException e53");
				}
				perfect = false;
			}
			return perfect;
		}
		public bool adapting() {
			bool   adaptationSucceeded = false;
			int    compare;
			Match  m;
			string directory;
			string fileName;
			string line;
			string directoryPath                       = USER_DIRECTORY;
			StringBuilder buffer                       = new StringBuilder();
			WildCardToRegularExpression cardToRegular  = new WildCardToRegularExpression(argument);

			if (showRegularExpression) {
				Console.Write(REGULAR_EXPRESSION_COLON);
				Console.WriteLine(cardToRegular.converted());
			}
			// The regex has to be compiled before the list is read, because each file-name line is
			// matched against compiled; on failure the list file is not touched.
			if (! fileExpressedAsRegularExpression(cardToRegular.converted(), cardToRegular.caseSensitive())) {
				if (loud) {
					Console.Error.WriteLine("adapting(): fileExpressedAsRegularExpression( w.converted(), w.caseSensitive()");
				}
				return adaptationSucceeded;
			}
			try {
				StreamReader fileNameListSource = new StreamReader(fileNameListText, System.Text.Encoding.Default);
				while ((line = fileNameListSource.ReadLine()) != null) {
					// A header is recognised only by a dot at index 0, so a file name starting
					// with a dot is taken as a header and never matched.
					compare = line.IndexOf(CURRENT_DIRECTORY);
					if (compare == 0) {
						compare = line.IndexOf(DIRECTORY_NAME_END);
						// Example: in ./src/lib: the colon is at index 9, so directory is
						// Substring(2, 7), which is src/lib. Each slash becomes a backslash, and
						// directoryPath becomes USER_DIRECTORY + src\lib\. A header .: has its
						// colon at index 1 and, like a dot line with no colon, resets
						// directoryPath to USER_DIRECTORY.
						if (compare > CURRENT_DIRECTORY_SIZE) {
							StringBuilder backSlash = new StringBuilder();
							int firstCharacterIndex = CURRENT_DIRECTORY_SIZE + SLASH_SIZE;
							directory = line.Substring(firstCharacterIndex, compare - firstCharacterIndex);
							for (int j = 0; j < directory.Length; j++) {
								fileName = directory.Substring(j, 1);
								if (SLASH.CompareTo(fileName) == 0) {
									backSlash.Append(SEPARATOR);
								} else {
									backSlash.Append(fileName);
								}
							}
							directoryPath = USER_DIRECTORY + backSlash.ToString() + SEPARATOR;
						} else {
							directoryPath = USER_DIRECTORY;
						}
					} else {
						m = compiled.Match(line);
						if (m.Success) {
							buffer.Append(directoryPath);
							buffer.Append(line);
							buffer.Append(NEW_LINE);
						}
					}
				}
				// The reader is closed before a StreamWriter reopens the same file with
				// NO_APPENDING, which truncates it, so the file then holds only the kept lines,
				// each ending in CRLF.
				fileNameListSource.Close();
				StreamWriter output = new StreamWriter(fileNameListText, NO_APPENDING, Encoding.Default);
				string s = buffer.ToString();
				output.Write(s);
				output.Close();
				adaptationSucceeded = true;
			} catch (IOException e) {
				Error.handler(e.ToString());
				if (loud) {
					Console.Error.WriteLine("IOException e54");
				}
			}
			return adaptationSucceeded;
		}
		public bool adaptingReducing() {
			bool   adaptationSucceeded = false;
			int    compare;
			Match  m;
			string line;
			StringBuilder buffer                       = new StringBuilder();
			WildCardToRegularExpression cardToRegular  = new WildCardToRegularExpression(argument);

			if (cardToRegular.throughSubdirectories()) {
				return adapting();
			}
			if (showRegularExpression) {
				Console.Write(REGULAR_EXPRESSION_COLON);
				Console.WriteLine(cardToRegular.converted());
			}
			if (! fileExpressedAsRegularExpression(cardToRegular.converted(), cardToRegular.caseSensitive())) {
				if (loud) {
					Console.Error.WriteLine("adaptingReducing(): fileExpressedAsRegularExpression( w.converted(), w.caseSensitive()");
				}
				return adaptationSucceeded;
			}
			try {
				StreamReader fileNameListSource = new StreamReader(fileNameListText, System.Text.Encoding.Default);
				while ((line = fileNameListSource.ReadLine()) != null) {
			 		// Only the top directory is read: a dot line with a colon beyond index 1 is
			 		// the first subdirectory header and ends the loop, while a header such as .:
			 		// is skipped.
			 		compare = line.IndexOf(CURRENT_DIRECTORY);
					if (compare == 0) {
						compare = line.IndexOf(DIRECTORY_NAME_END);
						if (compare > CURRENT_DIRECTORY_SIZE) {
							break; 
						}
						continue;
					}
					m = compiled.Match(line);
					if (m.Success) {
						// Each kept name gets USER_DIRECTORY in front, because only names from the
						// top directory reach this point.
						buffer.Append(USER_DIRECTORY);
						buffer.Append(line);
						buffer.Append(NEW_LINE);
					}
				}
				fileNameListSource.Close();
				StreamWriter output = new StreamWriter(fileNameListText, NO_APPENDING, Encoding.Default);
				string s = buffer.ToString();
				output.Write(s);
				output.Close();
				adaptationSucceeded = true;
			} catch (IOException e) {
				Error.handler(e.ToString());
				if (loud) {
					Console.Error.WriteLine("IOException e55");
				}
			}
			return adaptationSucceeded;
		}
		public bool closeSubdirectoryGate() {
			bool   closingSucceeded = false;
			int    compare;
			Match  m;
			string line;
			StringBuilder buffer                       = new StringBuilder();
			WildCardToRegularExpression cardToRegular  = new WildCardToRegularExpression(argument);

			if (cardToRegular.throughSubdirectories()) {
				return adapting();
			}
			if (showRegularExpression) {
				Console.Write(REGULAR_EXPRESSION_COLON);
				Console.WriteLine(cardToRegular.converted());
			}
			if (! fileExpressedAsRegularExpression(cardToRegular.converted(), cardToRegular.caseSensitive())) {
				if (loud) {
					Console.Error.WriteLine("adaptingReducing(): fileExpressedAsRegularExpression( w.converted(), w.caseSensitive()");
				}
				return closingSucceeded;
			}
			try {
				StreamReader fileNameListSource = new StreamReader(fileNameListText, System.Text.Encoding.Default);
				while ((line = fileNameListSource.ReadLine()) != null) {
					compare = line.IndexOf(CURRENT_DIRECTORY);
					if (compare == 0) {
						compare = line.IndexOf(DIRECTORY_NAME_END);
						if (compare > CURRENT_DIRECTORY_SIZE) {
							break;
						}
						continue;
					}
					m = compiled.Match(line);
					if (m.Success) {
						// Names are written without a directory prefix; this is the only way this
						// method differs from adaptingReducing.
						buffer.Append(line);
						buffer.Append(NEW_LINE);
					}
				}
				fileNameListSource.Close();
				StreamWriter output = new StreamWriter(fileNameListText, NO_APPENDING, Encoding.Default);
				string s = buffer.ToString();
				output.Write(s);
				output.Close();
				closingSucceeded = true;
			} catch (IOException e) {
				Error.handler(e.ToString());
				if (loud) {
					Console.Error.WriteLine("IOException e56");
				}
			}
			return closingSucceeded;
		}
	}
}
