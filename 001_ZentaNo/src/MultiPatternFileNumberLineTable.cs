/*
 * Prints the lines of stdin or a file that any compiled pattern accepts, each prefixed by the
 * label or file name and a line number placed so the number ends at a fixed screen column. The
 * constructor stores the column, builds a run of that many spaces and fills the compiled array,
 * with BELL first and then each slot whose pattern compiles. Each reading overload measures the
 * name's screen width into nameLength before its loop. separating then combines column, nameLength
 * and the space run into the printed line. The return value is true when at least one line was
 * printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternFileNumberLineTable : Perusable {
    private int column;
    private int nameLength;
	private	int	patternCount;
	private	Regex	bellCompiled;
	private	Regex[]	compiled;
    private string wideSpace;
	private	string[]	pattern;

    /// <summary>
    /// Sums screen columns: a character found in ASCII_KATAKANA adds one and any other adds
    /// KANJI_SIZE, so the padding in separating can be computed in columns rather than characters.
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
        int startChar;
        string fileNameSpace;

	if(nameToStartColumn < column) {
		// Padding starts at nameLength and spans column minus digits minus nameLength, so it
		// ends within wideSpace.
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

	// This must run before the loop, because separating reads nameLength from the field and every
	// overload overwrites it.
	nameLength = fixedWidthFontScreenColumn(record_label);

	try {
		int	line_number	= 1;
		while(true){
			 input = Console.ReadLine();
			 if( input == null){
			     break;
			 }
		    foreach(Regex re in compiled) {
		    // The break keeps a line accepted by several patterns from being printed more than
		    // once.
		    if(selecting(compiled, re, input)) {
		        r = true;
			    Console.WriteLine(separating(record_label, line_number, input));
		        break;
		    }
		    }
		    line_number++;
		}
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e111");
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
		    foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        r = true;
	            Console.WriteLine(separating(name, line_number, input));
		        break;
		    }
		    }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e112");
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
		    foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        r = true;
	            Console.WriteLine(separating(name, line_number, input));
		        break;
		    }
		    }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e113");
		}
		return	r;
	}
	public MultiPatternFileNumberLineTable(
		string[] pn,
		int	c,
		bool	insensitive
	) {
		case_sensitive	= !insensitive;
		compiling(BELL);
		bellCompiled = x;

		column	= c;
		error	= "";

		patternCount	= pn.Length;
		wideSpace	= "";
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

		for(int i=0; i<column; i++) {
			wideSpace	+= " ";
		}

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e114");
			}


		int patternCounter	= 0;
		// At most 40 failed compilations are tolerated; remaining slots keep the BELL regex.
		for(int i=0; i<patternCount && patternCounter < MANY_TIMES; i++) {
		if(compiling(pattern[i]) == true) {
			compiled[i] = x;}
		else {
			compiled[i] = bellCompiled;
            plus("/" + pattern[i] + "/");
			patternCounter++;
		}
		}

		if(patternCounter == MANY_TIMES) {
		    patternCount = MANY_TIMES;
		}
	}
}
}
