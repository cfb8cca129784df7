/*
 * Splits a string into a text part and the decimal digits that end it, and can split once more
 * after dropping the text part's last character. The constructor fills f and s. trimmed_sequence,
 * if called, fills ft and st and sets trimmed, which changes what parameter and subnumber return.
 * Numbers come from Convert.ToInt32, with -1 on failure.
 */
using System;
using System.IO;
using System.Text;

namespace ZentaNo {
class Numbered {
	private	const	bool	NO_APPENDING	= false;
	private	const	string	ERROR_TEXT	= "error.txt";
	private	const	int	NOT_CONVERTED	= -1;
	private const	int	NOT_FOUND	= -1;
	private	const	string	N_0TO9	= "0123456789";
	private	const	int	TRIMMING	= 1;
	private	bool	trimmed;
	private	int	a_length, non_number_length, span,
		trimmed_sequence_length;

	private	string	f;
	private	string	ft;
	private	string	pt;
	private	string	s;
	private	string	st;

	/// <summary>
	/// Counts the ASCII digits at the start of full; 12ab gives 2.
	/// </summary>
	private	int	leadingNumbers(
		string	full
	) {
		int	full_length	= full.Length;
		int	leading_numbers_length;
		int	digit;
		for(leading_numbers_length = 0;
			leading_numbers_length < full_length;
				leading_numbers_length++) {
		string	word	= full.Substring(leading_numbers_length, 1);
		digit	= N_0TO9.IndexOf(word);
		if( digit < 0) {
			break;
		}
		}
		return	leading_numbers_length;
	}

	private	int	sequence_to_integer(
		string	s
	) {
		int	result	= NOT_CONVERTED;
		try {
			result	= Convert.ToInt32(s);
		} catch(Exception e_1) when (e_1 is FormatException || e_1 is OverflowException) {
			StreamWriter	sw	= new StreamWriter(ERROR_TEXT, NO_APPENDING, Encoding.Default);
				sw.WriteLine(e_1.ToString());
				sw.Close();
		}
		return	result;
	}

	private	int	trailingNumbers(
		string	full
	) {
	int	full_length	= full.Length;
	int	trailing_numbers_length;
	int	digit;
	int	position;
	for(trailing_numbers_length = 0;
		trailing_numbers_length < full_length;
			trailing_numbers_length++) {
		position = full_length - 1 - trailing_numbers_length;
		string	word	= full.Substring(position, 1);
		digit	= N_0TO9.IndexOf(word);
		if( digit < 0) {
			break;
		}
	}
	return	trailing_numbers_length;
	}

	public	bool	trimmed_sequence(
	) {

		// Example: for v3a12 the constructor gives f v3a and s 12. Dropping one character leaves
		// v3, so st is 3 and ft is v; parameter then returns v and subnumber returns 3.
		trimmed_sequence_length	= f.Length - TRIMMING;

		pt	= f.Substring(0, trimmed_sequence_length);

		trimmed	= true;

		int	last_numbers_length	= trailingNumbers(pt);
		if(last_numbers_length == 0) {
			trimmed	= false;
			return	trimmed;
		}

		span	= last_numbers_length;

		non_number_length	= trimmed_sequence_length - span;
		st	= pt.Substring(non_number_length);
		ft	= pt.Substring(0, non_number_length);

		return	true;

	}

	public	Numbered(
		string	a
	) {

		trimmed	= false;

		a_length	= a.Length;
		span	= trailingNumbers(a);

		non_number_length	= a_length - span;
		s	= a.Substring(non_number_length);
		f	= a.Substring(0, non_number_length);
	}

	public	string	parameter() {
		if(trimmed) return	ft;
		else return	f;
	}

	public	int	number(
	) {
		return	sequence_to_integer(s);
	}

	public	int	subnumber(
	) {
		int	result	= NOT_FOUND;
		if(trimmed) result	= sequence_to_integer(st);
		return	result;
	}
}
}
