/*
 * Reports which inputs contain at least one line that some compiled pattern accepts. On the first
 * such line it writes only the label or file name and returns true, leaving the rest unread.
 * Otherwise, or after an IOException, it returns false. The constructor prepares the compiled
 * array, first filled with BELL and then overwritten where a pattern compiles.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternFileRequired : Perusable {
    private	int	patternCount;
    private	Regex	bellCompiled;
    private	Regex[]	compiled;
    private	string[]	pattern;
public override  bool reading(
) {
	string	file_name	= label;
	string	input	 = "";

try {
while(true){
	 input = Console.ReadLine();
	 if( input == null)
	     break;
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.WriteLine(file_name);
	        // Returning from inside both loops stops reading at the first accepted line, so the
	        // name is printed at most once per call.
	        return	true;	
	    }
	   }
	}
} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e36");
	}
	// This is reached at the end of input with no accepted line, or after an IOException was
	// reported.
	return	false;
}

public override  bool reading(
	string	fileName
) {
	StreamReader	sr	;
	string	input	;
try {
	sr	= new StreamReader(fileName, Encoding.Default);
	input =  "";
	while(true){
	   input = sr.ReadLine();
	   if( input == null) {
	        break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.WriteLine(fileName);
	        // The stream is closed before the early return, because the close after the loop is
	        // never reached on this path.
	        sr.Close();
	        return	true;
	    }
	   }
	}
	sr.Close();
	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e37");
	}
	return	false;
}
public override  bool reading(
	string	fileName,
	Encoding	encoding
) {

	StreamReader	sr	;
	string	input	;
try {
	sr	= new StreamReader(fileName, encoding);
	input =  "";
	while(true){
	   input = sr.ReadLine();
	   if( input == null) {
	        break;
	   }
	   foreach(Regex re in compiled) {
	    if(selecting(compiled, re, input)) {
	        Console.WriteLine(fileName);
		  sr.Close();
       	      return	true;
	    }
	   }
	}
	sr.Close();
	} catch(IOException e_1) {
	    Error.handler(e_1.ToString());
        plus("IOException e38");
	}
	return	false;
}

	public MultiPatternFileRequired(
		string[] pn,
		bool	insensitive
	) {
		case_sensitive	= !insensitive;
		compiling(BELL);
		bellCompiled = x;
		error	= "";

		patternCount	= pn.Length;
		// Every slot starts as the BELL regex, so slots left after a failure or the cap still hold
		// a regex.
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e39");
			}


		int patternCounter	= 0;
		// At most 40 failed compilations; later slots keep the BELL regex.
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
