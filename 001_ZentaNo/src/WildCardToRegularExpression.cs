/*
 * Turns one command-line argument, a file-name wildcard or a regex written as /re/ or /re/i, into
 * an anchored regex string and records how the argument was read. The constructor tries, in order,
 * the slash-enclosed form, the wildcard shapes in typical, and a character-by-character
 * translation; each helper that succeeds writes re and returns true. The helpers set included,
 * enclosed, subdirectories and case_sensitive as side effects, and the accessors read these back,
 * with converted returning re. Nothing recomputes re after construction.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaNo {
  class WildCardToRegularExpression {
    const Int32 DOT_SIZE = 1;
    const Int32 INSENSITIVE_SIZE = 2;
    const Int32 SLASH_SIZE = 1;
    const Int32 STAR_SIZE = 1;
    const String BRACKET = "[";
    const String BRACKET_CARET = "[^";
    const String BRACKET_EXCLAMATION = "[!";
    const String BACKSLASH_CARET = @"\^";
    const String BACKSLASH_DOLLAR = @"\$";
    const String BACKSLASH_DOT = @"\.";
    const String CARET = "^";
    const String DOLLAR = "$";
    const String DOT = ".";
    const String DOT_STAR = ".*";
    const String EMPTY = "";
    const String INSENSITIVE = "/i";
    const String OPERATORS = "(){}|+";
    const String QUESTION = "?";
    const String SLASH = @"/";
    const String STAR = "*";

    String    re              = EMPTY;
    /// <summary>
    /// One '.' for each leading '?' found by the latest sequenceOfQuestionMarks call.
    /// </summary>
    String    sequence_of_dots= EMPTY;

    Boolean   case_sensitive;

    Boolean   enclosed;

    Boolean   included;

    /// <summary>
    /// Set only when the whole argument is ".".
    /// </summary>
    Boolean   subdirectories;


    /// <summary>
    /// Splits at the first '?' into body (the text before it) and the rest, then splits the rest at
    /// its last '?' into head and tail. For example, "ab??.c" gives body "ab", head "?" and tail
    /// "?.c". A body with metacharacters ends the attempt with included set.
    /// </summary>
    Boolean headQuestionsDotTail(String sequence) {
      Boolean result = false;
      String head, body, tail;
      Int32 index = sequence.IndexOf(QUESTION);
      if(index >= 0) {
        body = sequence.Substring(0, index);
        tail = sequence.Substring(index);
        index = tail.LastIndexOf(QUESTION);
        if(index >= 0) {
          head = tail.Substring(0, index);
          tail = tail.Substring(index);
          if(metaCharacterIncluded(body)) {
            included = true;
          }
          else if(metaCharacterIncluded(tail)) {
            included = true;
            String immediate_head = body;
            body = tail.Substring(0, 1);
            tail = tail.Substring(1);
            if(DOT.CompareTo(body) == 0) {
              if(metaCharacterIncluded(tail)) {
                included = true;
              }
              else {
                re = CARET;
                re += Regex.Escape(immediate_head);
                re += BACKSLASH_DOT;
                re += Regex.Escape(tail);
                re += DOLLAR;
                result = true;
              }
            }
          }
          else {
            if(sequenceOfQuestionMarks(head)) {
              re  = CARET;
              re += Regex.Escape(body);
              re += sequence_of_dots;
              re += Regex.Escape(tail);
              re += DOLLAR;
              result = true;
            }
          }
        }
      }
      return result;
    }


    /// <summary>
    /// Splits at the first '*': "abc*.txt" gives ^abc.*\.txt$, "abc*" gives ^abc.*$, and "*.txt"
    /// gives ^.*\.txt$. If the part after '*' has metacharacters, it must start with '.' and have
    /// none after that, so "*abc*" fails here.
    /// </summary>
    Boolean headStarDotTail(String sequence) {
      Boolean result = false;
      String head, tail;
      Int32 index = sequence.IndexOf(STAR);
      if(index >= 0) {
        head = sequence.Substring(0, index);
        index += STAR_SIZE;
        tail = sequence.Substring(index);
        if(metaCharacterIncluded(head)) {
          included = true;
        }
        else if(metaCharacterIncluded(tail)) {
          included = true;
          String immediate_head = head;
          head = tail.Substring(0, 1);
          tail = tail.Substring(1);
          if(DOT.CompareTo(head) == 0) {
            if(metaCharacterIncluded(tail)) {
              included = true;
            }
            else {
              re = CARET;
              re += Regex.Escape(immediate_head);
              re += DOT_STAR;
              re += BACKSLASH_DOT;
              re += Regex.Escape(tail);
              re += DOLLAR;
              result = true;
            }
          }
        }
        else {
          re  = CARET;
          re += Regex.Escape(head);
          re += DOT_STAR;
          re += Regex.Escape(tail);
          re += DOLLAR;
          result = true;
        }
      }
      return result;
    }


    /// <summary>
    /// Checks each character against \ ^ $ . [ ] * + ?. The characters '/', '(' and '|' are not
    /// counted.
    /// </summary>
    Boolean metaCharacterIncluded(String sequence) {
      Boolean result = false;
      String[] part_of = new String[]
                   { @"\", CARET, DOLLAR, DOT, BRACKET, @"]", STAR, @"+", QUESTION };
      String s;
      foreach(String p in part_of) {
        for(Int32 j = 0; j < sequence.Length; j++) {
          s = sequence.Substring(j, 1);
          if(s.CompareTo(p) == 0) {
            result = true;
            break;
          }
        }
      }
      return result;
    }


    /// <summary>
    /// Resets case_sensitive and enclosed on every call, then strips the slashes. "/ab/" gives re
    /// "ab". "/ab/i" (length 5) takes 2 characters from index 1, giving "ab" with case_sensitive
    /// false.
    /// </summary>
    Boolean regularExpressionEnclosed(String sequence) {
      case_sensitive = true;
      enclosed = false;
      Int32 length = sequence.Length;
      if(length >= 2) {
        String head = sequence.Substring(0, 1);
        if(SLASH.CompareTo(head) == 0) {
          Int32 index = length - 1;
          String tail = sequence.Substring(index);
          if(SLASH.CompareTo(tail) == 0) {
            case_sensitive = true;
            enclosed = true;
            re = sequence.Substring(1, index-1);
          }
          else {
            index = length - 2;
            tail = sequence.Substring(index);
            if(INSENSITIVE.CompareTo(tail) == 0) {
              case_sensitive = false;
              enclosed = true;
              re = sequence.Substring(1, index-1);
            }
          }
        }
      }
      return enclosed;
    }


    /// <summary>
    /// Returns true when every character is '?', which includes an empty string. It always sets
    /// sequence_of_dots: "??" gives ".." and true, while "?a?" gives "." and false.
    /// </summary>
    Boolean sequenceOfQuestionMarks(String sequence) {
      Boolean result = false;
      String s;
      StringBuilder sb = new StringBuilder();
      for(Int32 j = 0; j < sequence.Length; j++) {
        s = sequence.Substring(j, 1);
        if(QUESTION.CompareTo(s) == 0) {
          sb.Append(DOT);
        }
        else {
          result = true;
          break;
        }
      }
      sequence_of_dots = sb.ToString();
      return ! result;
    }


    /// <summary>
    /// "*abc*" gives ^.*abc.*$. A body of exactly "." gives a regex that needs a dot anywhere, and
    /// any other body with metacharacters returns false.
    /// </summary>
    Boolean starBodyStar(String sequence) {
      String tail;
      Boolean result = false;
      Int32 length = sequence.Length;
      if(length >= 2) {
        String head = sequence.Substring(0, 1);
        if(STAR.CompareTo(head) == 0) {
          Int32 index = length - 1;
          tail = sequence.Substring(index);
          if(STAR.CompareTo(tail) == 0) {
            String body = sequence.Substring(1, index-1);
            if(metaCharacterIncluded(body)) {
              included = true;
              if(DOT.CompareTo(body) == 0) {
                re = "^.*\\..*$";
                result = true;
              }
            }
            else {
              re = "^.*" + Regex.Escape(body) + ".*$";
              result = true;
            }
          }
        }
      }
      return result;
    }


    /// <summary>
    /// Order matters: headStarDotTail runs first, so a lone "*" is already converted there. A lone
    /// "." reaches its own case and sets subdirectories.
    /// </summary>
    Boolean typical(String sequence) {
      if(headStarDotTail(sequence)) {
        return true;
      }
      if(starBodyStar(sequence)) {
        return true;
      }
      if(headQuestionsDotTail(sequence)) {
        return true;
      }
      if(DOT.CompareTo(sequence) == 0) {
        re = "^.*$";
        subdirectories = true;
        return true;
      }
      if(STAR.CompareTo(sequence) == 0) {
        re = "^.*$";
        return true;
      }
      return false;
    }

    /// <summary>
    /// This is the fallback translation. "[!" becomes "[^", '?' becomes '.', '*' becomes ".*", and
    /// ^ $ . ( ) { } | + are escaped. '\' and ']' are passed through unchanged.
    /// </summary>
    void replaceWildCardsOneByOne(String sequence) {
      String s;
      StringBuilder sb = new StringBuilder();
      sb.Append(CARET);
      for(Int32 j = 0; j < sequence.Length; j++) {
        s = sequence.Substring(j, 1);
        if(BRACKET.CompareTo(s) == 0) {
          // Looks ahead only when a next character exists, so a trailing '[' is copied as is. For
          // "[!" the j++ skips the '!'. For example, "[!a]*.c" gives ^[^a].*\.c$.
          String ss = (j + 1 < sequence.Length) ? sequence.Substring(j, 2) : s;
          if(BRACKET_EXCLAMATION.CompareTo(ss) == 0) {
            sb.Append(BRACKET_CARET);
            j++;
          }
          else {
            sb.Append(BRACKET);
          }
        }
        else if(CARET.CompareTo(s) == 0) {
          sb.Append(BACKSLASH_CARET);
        }
        else if(DOLLAR.CompareTo(s) == 0) {
          sb.Append(BACKSLASH_DOLLAR);
        }
        else if(DOT.CompareTo(s) == 0) {
          sb.Append(BACKSLASH_DOT);
        }
        else if(QUESTION.CompareTo(s) == 0) {
          sb.Append(DOT);
        }
        else if(STAR.CompareTo(s) == 0) {
          sb.Append(DOT_STAR);
        }
        else if(OPERATORS.IndexOf(s) >= 0) {
          sb.Append(Regex.Escape(s));
        }
        else {
          sb.Append(s);
        }
      }
      sb.Append(DOLLAR);
      re = sb.ToString();
    }


    public Boolean metaCharacter() {
      return included;
    }


    public Boolean regularExpression() {
      return enclosed;
    }


    public Boolean throughSubdirectories() {
      return subdirectories;
    }


    /// <summary>
    /// False only after a /re/i argument.
    /// </summary>
    public Boolean caseSensitive() {
      return case_sensitive;
    }


    public String converted() {
      return re;
    }


    /// <summary>
    /// An argument without metacharacters, unless it is /re/ or /re/i, is escaped and anchored, so
    /// "abc" gives "^abc$".
    /// </summary>
    public WildCardToRegularExpression(String argument) {
      case_sensitive = true;
      // An argument with metacharacters may still be /re/, so the enclosed form is checked first;
      // otherwise "/a.b/" would be translated as a wildcard.
      if(metaCharacterIncluded(argument)) {
        included = true;
        if(regularExpressionEnclosed(argument)) {
          return;
        }
        else if(typical(argument)) {
          return;
        }
        else {
          replaceWildCardsOneByOne(argument);
          return;
        }
      }
      // Reached only when there are no metacharacters. "/abc/" still counts as enclosed here,
      // because '/' is not a metacharacter.
      if(regularExpressionEnclosed(argument)) {
        return;
      }
      re = CARET;
      re += Regex.Escape(argument);
      re += DOLLAR;
    }
  }
}
