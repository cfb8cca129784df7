/*
 * Prints each line from stdin or a file that any of several patterns accepts, prefixed by the
 * label or file name and the separator. It returns true when at least one line was printed. The
 * constructor fills every pattern slot with the BELL regex and copies the pattern strings. It then
 * compiles them in order, replacing a slot only when compiling succeeds and reporting each failure
 * through plus. The reading overloads share the compiled array and test each line against it
 * through selecting.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternFileLine : Perusable {
    private	int	patternCount;
    private	Regex	bellCompiled;
    private	Regex[]	compiled;
    private	string[]	pattern;
    public override  bool reading(
    ) {
		bool	r	= false;
		string	filename_separator	= label + separator;
		string	input	;

    try {
        while(true) {
		   input = Console.ReadLine();
		   if( input == null) {
		       break;
		   }
		   // The first regex for which selecting returns true prints the line and breaks, so a
		   // line accepted by several patterns appears once.
		   foreach(Regex re in compiled) {
		    // With inversion on, a line is printed when no pattern matches it.
		    if(selecting(compiled, re, input)) {
		        r = true;
		        Console.Write(filename_separator);
		        Console.WriteLine(input);
		        break;
		    }
		   }
	    }
     } catch(IOException e_1) {
         Error.handler(e_1.ToString());
        plus("IOException e97");
	}
	return	r;
}
public override  bool reading(
	string	fileName
) {
	bool	result	= false;
	string	file_name_separator	= fileName + separator;
	string	input	;

try {
	StreamReader	sr	= new StreamReader(fileName, Encoding.Default);
    while(true) {
	   input = sr.ReadLine();
	   if( input == null) {
	        break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        result = true;
	        Console.Write(file_name_separator);
	        Console.WriteLine(input);
	        break;
	    }
	   }
	}
	sr.Close();
	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e98");
	}
	return	result;
}
public override  bool reading(
	string	fileName,
	Encoding	encoding
) {
	bool	result	= false;
	string	file_name_separator	= fileName + separator;
	string	input	;

try {
	StreamReader	sr	= new StreamReader(fileName, encoding);
    while(true) {
	   input = sr.ReadLine();
	   if( input == null) {
	       break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        result = true;
	        Console.Write(file_name_separator);
	        Console.WriteLine(input);
	        break;
	    }
	   }
      }
	sr.Close();

	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e99");
	}
	return	result;
}
	public MultiPatternFileLine(
		string[] pn,
		bool	insensitive
	){
		case_sensitive	= !insensitive;
		compiling(BELL);
		bellCompiled = x;
		error	= "";

		patternCount	= pn.Length;

		// Filling first means a slot that is skipped by the failure cap, or whose compile fails,
		// still holds a usable regex instead of null.
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e100");
			}


		int patternCounter	= 0;
		// Stops after 40 failed compilations; slots after that point keep the BELL regex.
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
