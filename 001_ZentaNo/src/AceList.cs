using System;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
	/// <summary>
	/// The internal lister of --in: appends to the file-name list the files that match one
	/// wildcard, bare names from the current directory as DIR /B gives them, or full paths from
	/// every subdirectory as DIR /S /B gives them. Directories are not listed.
	/// </summary>
	class AceList {
		private const bool   APPENDING                = true;
		private const int    IO_ERROR                 = 5;
		private const int    REGEX_ERROR              = 3;
		private const int    SAFE_AND_SOUND           = 0;
		private const int    SECURITY_ERROR           = 6;
		private const string ALL_FILES                = "*";
		private const string NEW_LINE                 = "\r\n";
		private const string REGULAR_EXPRESSION_COLON = "Regular expression: ";

		private bool   showRegularExpression;
		private bool   subdirectories;
		private string fileNameListText;

		public AceList(string f, string a, bool r, bool s, bool d) {
			// The wildcard a is handed over again to internalMethod, which converts it; Grep's
			// selected has already folded -g (r) into whether subdirectories (d) are walked.
			fileNameListText = f;
			showRegularExpression = s;
			subdirectories = d;
		}
		/// <summary>
		/// Returns 0 when the list is written, 3 for a wildcard that does not compile, 5 for an I/O
		/// failure and 6 for a security failure, as useDIR does.
		/// </summary>
		public int internalMethod(string wildcard) {
			int    status = SAFE_AND_SOUND;
			string[] fileNames;
			Regex compiled;
			SearchOption searchOption;
			StringBuilder buffer                       = new StringBuilder();
			WildCardToRegularExpression cardToRegular  = new WildCardToRegularExpression(wildcard);

			if (showRegularExpression) {
				Console.Write(REGULAR_EXPRESSION_COLON);
				Console.WriteLine(cardToRegular.converted());
			}
			try {
				if (cardToRegular.caseSensitive()) {
					compiled = new Regex(cardToRegular.converted());
				} else {
					compiled = new Regex(cardToRegular.converted(), RegexOptions.IgnoreCase);
				}
			} catch (ArgumentException e) {
				Error.handler(e.ToString());
				Console.Error.WriteLine("ArgumentException e57");
				return REGEX_ERROR;
			}
			try {
				// A lone "." walks every subdirectory, as in UnixNotationAdapter, even under -g.
				if (subdirectories || cardToRegular.throughSubdirectories()) {
					searchOption = SearchOption.AllDirectories;
				} else {
					searchOption = SearchOption.TopDirectoryOnly;
				}
				fileNames = Directory.GetFiles(Directory.GetCurrentDirectory(), ALL_FILES, searchOption);
				Array.Sort(fileNames, StringComparer.Ordinal);
				foreach (string fileName in fileNames) {
					if (compiled.Match(Path.GetFileName(fileName)).Success) {
						// Full paths through subdirectories, bare names otherwise.
						if (searchOption == SearchOption.AllDirectories) {
							buffer.Append(fileName);
						} else {
							buffer.Append(Path.GetFileName(fileName));
						}
						buffer.Append(NEW_LINE);
					}
				}
				StreamWriter output = new StreamWriter(fileNameListText, APPENDING, Encoding.Default);
				output.Write(buffer.ToString());
				output.Close();
			} catch (SecurityException e) {
				status = SECURITY_ERROR;
				Console.Error.WriteLine(e.ToString());
			} catch (IOException e) {
				status = IO_ERROR;
				Console.Error.WriteLine(e.ToString());
			}
			return status;
		}
	}
}
