/*
 * Prints, with a label or file name prefix, the lines from stdin or a file that any compiled
 * pattern accepts. It stops once maximumLineCount lines have been printed. The constructor keeps
 * the limit, fills every slot with the BELL regex and overwrites the slots whose pattern compiles.
 * Each reading overload returns true only when it printed at least one line.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternFileLineLimited : Perusable {
    private	int	maximumLineCount	;
    private	int	patternCount;
    private	Regex	bellCompiled;
    private	Regex[]	compiled;
	private	string[]	pattern;
public override  bool reading(
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	file_name_separator	= label + separator;
	string	input	;

try {
// The counter counts printed lines, not lines read, so with a limit of 3 reading stops right after
// the third printed line; a limit of zero or less reads nothing and returns false.
while(lineCounter < maximumLineCount) {
	    input = Console.ReadLine();
	    if( input == null) {
	         break;
	    }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
	            Console.Write(file_name_separator);
	            Console.WriteLine(input);
                  // The count is taken inside the match branch, before the break, so a line
                  // accepted by several patterns adds only one.
                  lineCounter++;
			  break;
		    }
	   }
}
if(lineCounter > 0) result = true;

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e164");
	}
	return	result;
}
	
public override  bool reading(
	string fileName
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	file_name_separator	= fileName + separator;
	string input = "";

try {
	StreamReader	sr	= new StreamReader(fileName, Encoding.Default);
while(lineCounter < maximumLineCount ) {
	   input = sr.ReadLine();
	   if( input == null) {
	        break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.Write(file_name_separator);
	        Console.WriteLine(input);
	        lineCounter ++;
		  break;
	    }
	   }
}
sr.Close();
// result is set after the loop from the counter, so an IOException inside the loop leaves it false
// even if some lines were already printed.
if(lineCounter > 0) result = true;

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e165");
	}
	return	result;
}
public override  bool reading(
	string fileName, Encoding encoding
) {
	bool	result	= false;
	int	lineCounter	= 0;
	string	file_name_separator	= fileName + separator;
	string	input	= "";

try {
	StreamReader	sr	= new StreamReader(fileName, encoding);
while(lineCounter < maximumLineCount) {
	   input = sr.ReadLine();
	   if( input == null) {
	       break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.Write(file_name_separator);
	        Console.WriteLine(input);
	        lineCounter ++;
		  break;
	    }
	   }
}
sr.Close();
if(lineCounter > 0) result = true;

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e166");
	}
	return	result;
}
public MultiPatternFileLineLimited(
	string[] pn,
	int	m,
	bool	insensitive
){
		case_sensitive	= !insensitive;
		compiling(BELL);
		bellCompiled = x;
		error	= "";

		maximumLineCount	= m;

		patternCount	= pn.Length;

		// Pre-filling with the BELL regex keeps every slot non-null even when compilation stops
		// early or a pattern fails.
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e167");
			}


		int patternCounter	= 0;
		// Stops after 40 patterns fail to compile; later slots keep the BELL regex.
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
