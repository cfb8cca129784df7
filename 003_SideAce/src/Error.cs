/*
 * Writes an error message to error.txt in the working directory, replacing any earlier content.
 * The constructor also keeps the text so info() can return it.
 */
using System;
using System.IO;

namespace SideAce
{
	class Error {

	private const string EMPTY = "";
	private const string ERROR_TEXT = "error.txt";

	private string messages = EMPTY;

	public Error(string m) {
		messages = m;
		handler(messages);
	}
	public static void handler(string messages) {
		try {
			StreamWriter sw = File.CreateText(ERROR_TEXT);
			sw.WriteLine(messages);
			sw.Close();
		} catch ( IOException ioe ) {
			Console.Error.WriteLine( ioe );
		}
	}

	public string info() {
		return messages;
	}
	}
}
