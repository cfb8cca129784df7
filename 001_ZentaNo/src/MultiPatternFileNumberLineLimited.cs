/*
 * Prints the lines of stdin or a file that any compiled pattern accepts, each as label or file
 * name, separator, line number, separator, line. It stops after maximumLineCount printed lines.
 * The constructor stores the limit and builds the compiled array, first filled with BELL and then
 * overwritten slot by slot where compiling succeeds. Each reading overload keeps two counters. One
 * counts printed lines, bounds the loop and decides the return value; the other counts lines read
 * and is what gets printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternFileNumberLineLimited : Perusable {
    private	int	maximumLineCount;
    private	int	patternCount;
    private	Regex	bellCompiled;
    private	Regex[]	compiled;
    private	string[]	pattern;
public override  bool reading(
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	fileNameSeparator	= label + separator;
	string	input	;

try {
	int	lineNumber	= 1;
	// Only printed lines count toward the limit, so non-matching lines keep being read until one
	// more match or the end of input.
	while(lineCounter < maximumLineCount) {
	       input = Console.ReadLine();
	       if( input == null) {
	            break;
	       }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
	            Console.Write(fileNameSeparator);
	            Console.Write(lineNumber);
	            Console.Write(separator);
	            Console.WriteLine(input);
           	      lineCounter++;
			  break;
		    }
	   }
	    lineNumber++;
	}
	if(lineCounter > 0) result = true;
	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e168");
	}
	return	result;
}

public override  bool reading(
	string	fileName
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	fileNameSeparator	= fileName + separator;
	string	input	= "";

try {
	StreamReader	sr	= new StreamReader(fileName, Encoding.Default);
	int	lineNumber	= 1;
	while(lineCounter < maximumLineCount){
	   input = sr.ReadLine();
	   if( input == null) {
	       break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.Write(fileNameSeparator);
	        Console.Write(lineNumber);
	        Console.Write(separator);
	        Console.WriteLine(input);
	        lineCounter ++;
		  break;
	    }
	   }
	   lineNumber++;
	}
	sr.Close();
	if(lineCounter > 0) result = true;

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e169");
	}
	return	result;
}

public override  bool reading(
	string	fileName,
	Encoding	encoding
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	fileNameSeparator	= fileName + separator;
	string	input	= "";

try {
	StreamReader	sr	= new StreamReader(fileName, encoding);
	int	lineNumber	= 1;
	while(lineCounter < maximumLineCount){
	   input = sr.ReadLine();
	   if( input == null) {
	       break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.Write(fileNameSeparator);
	        Console.Write(lineNumber);
	        Console.Write(separator);
	        Console.WriteLine(input);
	        lineCounter ++;
		  break;
	    }
	   }
	   lineNumber++;
	}
	sr.Close();
	if(lineCounter > 0) result = true;

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e170");
	}
	return	result;
}

	public MultiPatternFileNumberLineLimited(
		string[] pn,
		int	m,
		bool	insensitive
	) {
		case_sensitive	= !insensitive;
                compiling(BELL);
                bellCompiled = x;
                error = "";
 
		maximumLineCount	= m;

		patternCount	= pn.Length;
		// Slots start as the BELL regex, so any slot whose pattern fails or is never tried still
		// holds a regex.
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e171");
			}


		int patternCounter	= 0;
		// Stops after 40 failed compilations; later slots keep the BELL regex.
		for(int i=0; i<patternCount && patternCounter < MANY_TIMES; i++) {
		if(compiling(pattern[i]) == true) {
			compiled[i] = x;}
		else {
			compiled[i] = bellCompiled;
            plus("/" + pattern[i] + "/");
			patternCounter++;
		}
		}

		// patternCount is lowered to MANY_TIMES only when the failure count reaches the cap
		// exactly; otherwise it stays the number of patterns given.
		if(patternCounter == MANY_TIMES) {
		    patternCount = MANY_TIMES;
		}
	}

}
}
