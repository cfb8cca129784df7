/*
 * Prints each line from stdin or a file that any compiled pattern accepts, as its one-based line
 * number, the separator and the line, with no name prefix. The constructor builds the compiled
 * array, starting every slot as the BELL regex and replacing those whose pattern compiles. Failed
 * patterns are reported through plus. Each reading overload returns true when at least one line
 * was printed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ZentaNo {
public class MultiPatternNumberLine : Perusable {
	private	int	patternCount;
	private	Regex	bellCompiled;
	private	Regex[]	compiled;
	private	string[]	pattern;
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
		    // Inverted mode prints a line that no pattern matches.
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.Write(line_number);
	            Console.Write(separator);
	            Console.WriteLine(input);
          		  // The loop stops at the first accepting regex, so each line is printed once.
          		  break;
		    }
		   }
		    // This is counted for every line read, so the printed number is the line's position in
		    // the input, not the count of matches.
		    line_number++;
		}
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e86");
		}
		return	result;
	}
public override  bool reading(
	string	fileName
) {
	bool	result	= false;

	string	input	= "";
try {
	StreamReader	sr	= new StreamReader(fileName, Encoding.Default);
		int line_number	= 1;
		while(true){
			 input = sr.ReadLine();
			 if( input == null){
			     break;
			 }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.Write(line_number);
	            Console.Write(separator);
                   Console.WriteLine(input);
          		  break;
		    }
		   }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e87");
		}
		return	result;
}
public override  bool reading(
	string	fileName,
	Encoding	encoding
) {
	bool	result	= false;

	string	input	= "";
try {
	StreamReader	sr	= new StreamReader(fileName, encoding);
		int line_number	= 1;
		while(true){
		    input = sr.ReadLine();
		    if(input == null) {
		        break;
		    }
		   foreach(Regex re in compiled) {
		    if(selecting(compiled, re, input)) {
		        result = true;
	            Console.Write(line_number);
	            Console.Write(separator);
	            Console.WriteLine(input);
          		  break;
		    }
		   }
		    line_number++;
		}
		sr.Close();
		} catch(IOException e_1) {
	        Error.handler(e_1.ToString());
	        plus("IOException e88");
		}
		return	result;
	}
	public MultiPatternNumberLine(
		string[] pn,
		bool	insensitive
	) {
		case_sensitive	= !insensitive;
		compiling(BELL);
		bellCompiled = x;
		error	= "";

		patternCount	= pn.Length;
		// Pre-filling avoids null slots when compiling fails or the failure cap ends the loop
		// early.
		compiled	= Enumerable.Repeat(bellCompiled, patternCount).ToArray();
		pattern	= new string[patternCount];

			try{
				Array.Copy(pn, 0, pattern, 0, patternCount);
			} catch(ArgumentException e_1) {
				Error.handler(e_1.ToString());
	            plus("ArgumentException e89");
			}


		int patternCounter	= 0;
		// Compilation stops after 40 failures; remaining slots keep the BELL regex.
		for(int i=0; i<patternCount && patternCounter < MANY_TIMES; i++) {
		if(compiling(pattern[i]) == true) {
			compiled[i] = x;}
		else {
			compiled[i] = bellCompiled;
            plus("/" + pattern[i] + "/");
			patternCounter++;
		}
		}

		// Only reaching the cap exactly lowers patternCount; any other number of failures leaves
		// it at the number of patterns.
		if(patternCounter == MANY_TIMES) {
		    patternCount = MANY_TIMES;
		}
	}
}
}
