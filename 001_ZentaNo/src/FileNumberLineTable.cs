/*
 * Prints each input line that passes the regex test, prefixed by a label or file name and the line
 * number, with the number ending at a fixed screen column. The constructor stores the column,
 * builds a run of that many spaces and compiles the pattern. Each reading overload first measures
 * the name's screen width into nameLength. It then reads stdin or a file line by line and passes
 * every printed line to separating, which reads column, nameLength and the space run. Every
 * overload returns true only if some line was printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
public class FileNumberLineTable : Perusable{
	private	int	column;
	private	int	nameLength;
	private	string	wideSpace;

	/// <summary>
	/// Gives the screen width of a name: a character found in ASCII_KATAKANA counts one column, and
	/// any other counts KANJI_SIZE.
	/// </summary>
	private	int	fixedWidthFontScreenColumn(
		string	name
	) {
		int	width	= 0;
		int	each;
		for(int	i=0; i<name.Length; i++) {
			string	character	= name.Substring(i, ASCII_SIZE);
			each = ASCII_KATAKANA.IndexOf(character);
			if(each >= 0) width++;
			else width += KANJI_SIZE;
		}
		return	width;
	}

	private	string	separating(
		string	name,
		int	lineNumber,
		string	line
	) {
	string	number	= lineNumber.ToString();
	int	numberLength	= number.Length;
	int	forwardColumn	= column - numberLength;
	int	backwardColumn	= column - numberLength - nameLength;
	int	nameToStartColumn	= nameLength + GAP_SIZE + numberLength;
	string	result	;
	int	startChar	;
	string	fileNameSpace	;

	// Whole name fits: pad so the number ends at column.
	if(nameToStartColumn < column) {
		result = name + wideSpace.Substring(nameLength, backwardColumn) + number +
			separator + line;
	}
	else if(numberLength < column) {
		fileNameSpace = name + " ";
		startChar = fileNameSpace.Length - forwardColumn;
		if(startChar < 0) startChar = 0;
		result = fileNameSpace.Substring(startChar) + number + separator + line;
	}
	else {
		startChar = numberLength - column;
		result = number.Substring(startChar) + separator + line;
	}
	return	result;

	}

public override  bool reading(
) {
	bool	r	= false;
	string	input	= "";
	string	record_label	= label;

	nameLength = fixedWidthFontScreenColumn(record_label);

	try {
		int	line_number	= 1;
		while(true){
			 input = Console.ReadLine();
			 if( input == null){
			     break;
			 }
		    m = x.Match(input);
		    if(inverted ^ m.Success) {
		        r = true;
			    Console.WriteLine(separating(record_label, line_number, input));
		    }
		    line_number++;
		}
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e108");
		}
		return	r;
	}
public override  bool reading(
	string	name
) {
	bool	r	= false;
	string	input	= "";

	nameLength = fixedWidthFontScreenColumn(name);

	try {
	StreamReader	sr	= new StreamReader(name, Encoding.Default);
		int	line_number	= 1;
		while(true){
		    input =  sr.ReadLine();
		    if( input == null) {
		        break;
		    }
		    m = x.Match(input);
		    if(inverted ^ m.Success) {
		        r = true;
	            Console.WriteLine(separating(name, line_number, input));
		    }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e109");
		}
		return	r;
}
public override  bool reading(
	string	name,
	Encoding	encoding
) {
	bool	r	= false;
	string	input	= "";

	nameLength = fixedWidthFontScreenColumn(name);

	try {
	StreamReader	sr	= new StreamReader(name, encoding);
		int	line_number	= 1;
		while(true){
		    input = sr.ReadLine();
		    if(input == null) {
		        break;
		    }
		    m = x.Match(input);
		    if(inverted ^ m.Success) {
		        r = true;
	            Console.WriteLine(separating(name, line_number, input));
		    }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e110");
		}
		return	r;
	}
	public FileNumberLineTable(
		string	re,
		int	c,
		bool	insensitive
	) {
		case_sensitive	= !insensitive;
		column	= c;
		wideSpace	= "";
		for(int	i=0; i<column; i++) {
			wideSpace += " ";
		}
		if(compiling(re)) {
			error	= "";
			return	;}
		error	= "compiling(re): /" + re + "/";
}
}
}
