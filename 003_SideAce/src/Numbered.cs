/*
 * Splits a string into a leading part and the run of digits at its end. The constructor sets f and
 * s. For example, "ab12c34" gives f "ab12c" and s "34". trimmed_sequence() can be called
 * afterwards to split f the same way, and parameter() and subnumber() only return that second
 * split once it has succeeded.
 */
using System;

namespace SideAce
{
	class Numbered {
	private const int NOT_CONVERTED = -1;
	private const int NOT_FOUND     = -1;
	private const int TRIMMING      =  1;

	private const string ERROR_TEXT = "error.txt";
	private const string N_0TO9     = "0123456789";

	private bool trimmed;
	private int a_length;
	private int non_number_length;
	private int span;
	private int trimmed_sequence_length;

	private string f;
	private string ft;
	private string pt;
	private string s;
	private string st;

	private int leadingNumbers(string full) {
		int length = full.Length;
		int i = 0;
		int numbers;
		for (;  i < length;  i++) {
			string word = full.Substring(i, 1);
			numbers = N_0TO9.IndexOf(word);
			if (numbers < 0) {
				break;
			}
		}
		return i;
	}

	/// <summary>
	/// Returns -1 after logging the exception to error.txt when s is empty or exceeds int. Because
	/// s holds only digits, -1 can only mean failure.
	/// </summary>
	private int sequence_to_integer(string s) {
		int converted_number = NOT_CONVERTED;	//  = -1
		try {
			converted_number = Convert.ToInt32(s);
		} catch ( Exception fe ) when (fe is FormatException || fe is OverflowException) {
			Error.handler(Convert.ToString(fe));
		}
		return converted_number;
	}
	/// <summary>
	/// Scans from the last character backwards, giving 0 when it is not a digit and full.Length
	/// when every character is.
	/// </summary>
	private int trailingNumbers(string full) {
		int length = full.Length;
		int number;
		int i = 0;
		int numbers = 0;
		for (;  i < length;  i++ ) {
			number = length - 1 - i;
			string word = full.Substring(number, 1);
			numbers = N_0TO9.IndexOf(word);
			if (numbers < 0) {
				break;
			}
		}
		return i;
	}
	public bool trimmed_sequence() {
		// Drops the last character of f and splits again. For f "ab12c", pt is "ab12", st is "12"
		// and ft is "ab". With no digits before that character, trimmed stays false.
		trimmed_sequence_length = f.Length - TRIMMING;
		pt = f.Substring(0, trimmed_sequence_length);
		trimmed = true;
		int digits = trailingNumbers(pt);
		if (digits == 0) {
			trimmed = false;
			return trimmed;
		}
		span = digits;
		non_number_length = trimmed_sequence_length - span;
		st = pt.Substring(non_number_length);
		ft = pt.Substring(0, non_number_length);
		return true;
	}

	public Numbered(string a) {
		trimmed = false;
		a_length = a.Length;
		span = trailingNumbers(a);
		non_number_length = a_length - span;
		s = a.Substring(non_number_length);
		f = a.Substring(0, non_number_length);
	}

	public string parameter() {
		if (trimmed) {
			return ft;
		}
		return f;
	}
	public int number() {
		return sequence_to_integer(s);
	}
	public int subnumber() {
		int converted_number = NOT_CONVERTED;
		if (trimmed) {
			converted_number = sequence_to_integer(st);
		}
		return converted_number;
	}
	}
}
