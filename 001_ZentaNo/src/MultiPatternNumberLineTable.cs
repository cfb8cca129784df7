/*
 * Prints each line from stdin or a file that any compiled pattern accepts, with its line number
 * right-aligned in a field column characters wide. The constructor stores column, builds a string
 * of that many spaces and fills the compiled array, with BELL first and then each slot whose
 * pattern compiles. separating reads column and the space string to build each printed line.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternNumberLineTable : Perusable {
	private	int	column;
	private	int	patternCount;
	private	string	wideSpace;
	private	Regex	bellCompiled;
	private	Regex[]	compiled;
	private	string[]	pattern;
	private	string	separating(
		int	lineNumber,
		string	line
	) {
	string	number	= lineNumber.ToString();
	int	separatorSize	= number.Length;
	int	forwardColumn	= column - separatorSize;
	string result;

	if(forwardColumn > 0) {
		result	= wideSpace.Substring(0, forwardColumn) + number +
			separator + line;
	}
	else {
		int	backwardColumn	= - forwardColumn;
		result	= number.Substring(backwardColumn) + separator + line;
	}
	return	result;

	}
public override  bool reading(
) {
	bool	result	= false;
	string	input	= "";

	try {
		int	line_number	= 1;
		while(true){
			 input = Console.ReadLine();
			 if( input == null){
			     break;
			 }
		   foreach(Regex re in compiled) {
		    // The first accepting regex prints the line and breaks, so each line appears at most
		    // once.
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.WriteLine(separating(line_number, input));
          		  break;
		    }
		   }
		    // This counts every line read, matched or not.
		    line_number++;
		}
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e104");
		}
		return	result;
	}
public override  bool reading(
	string	fileName
) {
	bool	result	= false;

	string	input	= "";

try {
	StreamReader	sr	= new StreamReader(fileName, System.Text.Encoding.Default);
	input = "";
		int	line_number	= 1;
		while(true){
		    input =  sr.ReadLine();
		    if( input == null) {
		        break;
		    }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.WriteLine(separating(line_number, input));
          		  break;
		    }
		   }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e105");
		}
		return	result;
}
public override  bool reading(
	string	fileName, System.Text.Encoding	encoding
) {
	bool	result	= false;

	string	input	= "";

try {
	StreamReader	sr	= new StreamReader(fileName, encoding);
	input = "";
		int	line_number	= 1;
		while(true){
		    input = sr.ReadLine();
		    if(input == null) {
		        break;
		    }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.WriteLine(separating(line_number, input));
          		  break;
		    }
		   }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e106");
		}
		return	result;
	}
	public MultiPatternNumberLineTable(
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

		// wideSpace is built after column is assigned, because the loop bound reads it.
		for(int i=0; i<column; i++) {
			wideSpace	+= " ";
		}

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e107");
			}


		int patternCounter	= 0;
		// After 40 failures the loop stops; later slots keep the BELL regex.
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
