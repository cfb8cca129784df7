/*
 * Turns a command-line wildcard into an anchored .NET regular expression and records facts about
 * it for callers. The constructor picks one path: text wrapped as /expr/ or /expr/i is taken as a
 * regular expression as it stands; text with a meta character is tried against a few common shapes
 * such as head*tail, *body*, a lone dot or a lone star, and otherwise converted character by
 * character; plain text is escaped and anchored. The helpers write their outcomes into the shared
 * fields re, included, enclosed, case_sensitive and subdirectories as they go. The accessors only
 * report what the constructor left there.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DirG
{
    class WildCardToRegularExpression
    {
        private string re = EMPTY;                      // regular expression converted (or already a regular expression)
        /// <summary>
        /// Filled by sequenceOfQuestionMarks with one "." per leading "?" of its input, and read by
        /// headQuestionsDotTail.
        /// </summary>
        private string sequence_of_dots = EMPTY;

        // constants //////////////////////////////////////////////////////////////////

        private const int DOT_SIZE = 1;
        private const int INSENSITIVE_SIZE = 2;         // "/i" extra bytes in the string
        private const int SLASH_SIZE = 1;
        private const int STAR_SIZE = 1;

        private const string BRACKET = "[";
        private const string BRACKET_CARET = "[^";      // caret is a negator used with brackets [] by regular expressions
        private const string BRACKET_EXCLAMATION = "[!";
        private const string BACKSLASH_CARET = "\\^";   // treat actual ^ as a non-meta character
        private const string BACKSLASH_DOLLAR = "\\$";  // treat actual $ as a non-meta character
        private const string BACKSLASH_DOT = "\\.";     // treat actual . as a non-meta character
        private const string CARET = "^";               // regular expression meta character, beginning of line anchor
        private const string DOLLAR = "$";              // regular expression meta character, end of line anchor
        private const string DOT = ".";                 // regular expression meta character any character
        private const string DOT_STAR = ".*";           // regular expression meta characters any characters
        private const string EMPTY = "";                // the quotes just contain nothing, nothing at all
        private const string INSENSITIVE = "/i";
        private const string OPERATORS = "(){}|+";        // regular expression operators a file name may hold
        private const string QUESTION = "?";            // represents any one character
        private const string SLASH = "/";               // regular expression meta characters starting and ending mark
        private const string STAR = "*";                // represents any characters, similar to ".*"

        // variables //////////////////////////////////////////////////////////////////

        private bool case_sensitive;                   // default true, /i suffix indicates case insensitivity
        private bool enclosed;                          // default is false, /abc/ and /abc/i indicate a regular expression
        private bool included;                          // default is false, true when meta characters are included
        private bool subdirectories;                    // true when the wildcard is a single dot

        // methods ////////////////////////////////////////////////////////////////////

        private bool headQuestionsDotTail(String sequence)
        {
            // Splits at the first and last question mark: head is the text before the first, test
            // the span from the first up to the last, and tail the rest starting at the last one.
            // For "a?b": head "a", test "", tail "?b"; the tail branch then takes head "?" and
            // tail "b", which is not a dot, so included is set and the result is false.
            bool result = false;
            int marker = sequence.IndexOf(QUESTION);
            if (marker >= 0)
            {
                String head, tail, test;
                head = sequence.Substring(0, marker);
                tail = sequence.Substring(marker);
                marker = tail.LastIndexOf(QUESTION);
                if (marker >= 0)
                {
                    test = tail.Substring(0, marker);
                    tail = tail.Substring(marker);
                    if (metaCharacterIncluded(head)) included = true;
                    else if (metaCharacterIncluded(tail))
                    {
                        included = true;
                        String swap = head;
                        head = tail.Substring(0, 1);
                        tail = tail.Substring(1);
                        // A dot right after the split point is the only case that builds a
                        // pattern, from the saved head, an escaped dot and the escaped remainder.
                        if (DOT.CompareTo(head) == 0)
                        {
                            if (metaCharacterIncluded(tail)) included = true;
                            else
                            {
                                re = CARET + Regex.Escape(swap) + BACKSLASH_DOT + Regex.Escape(tail) + DOLLAR;
                                result = true;
                            }
                        }
                    }
                    else if (sequenceOfQuestionMarks(test))
                    {
                        re = CARET + Regex.Escape(head) + sequence_of_dots + Regex.Escape(tail) + DOLLAR;
                        result = true;
                    }
                }
            }
            return result;
        }

        private bool headStarDotTail(String sequence)
        {
            // Splits at the first star. For "*.txt": head "", tail ".txt" holds a dot, so "."
            // moves into head and "txt" stays as tail, giving "^.*\.txt$". For "abc*" neither part
            // has meta characters, giving "^abc.*$"; a lone "*" gives "^.*$" the same way.
            bool result = false;
            int marker = sequence.IndexOf(STAR);
            if (marker >= 0)
            {
                String head, tail;
                head = sequence.Substring(0, marker);
                ++marker; // skip over star
                tail = sequence.Substring(marker);
                // A meta character before the first star ends the attempt at once, only marking
                // included.
                if (metaCharacterIncluded(head)) included = true;
                else if (metaCharacterIncluded(tail))
                {
                    included = true;
                    String swap = head;
                    head = tail.Substring(0, 1);
                    tail = tail.Substring(1);
                    // A tail that does not start with a dot, as in "*a*", returns false with
                    // included set, leaving the pattern to the next shape or the fallback.
                    if (DOT.CompareTo(head) == 0)
                    {
                        if (metaCharacterIncluded(tail)) included = true;
                        else
                        {
                            re = CARET + Regex.Escape(swap) + DOT_STAR + BACKSLASH_DOT + Regex.Escape(tail) + DOLLAR;
                            result = true;
                        }
                    }
                }
                else
                {
                    re = CARET + Regex.Escape(head) + DOT_STAR + Regex.Escape(tail) + DOLLAR;
                    result = true;
                }
            }
            return result;
        }

        private bool metaCharacterIncluded(String sequence)
        {
            // Compares every character against the list below; slash, parentheses, braces, bar and
            // "!" are not in it, so "/abc/i" counts as plain. The break leaves only the inner
            // loop, so scanning goes on, but result never returns to false. An empty string gives
            // false.
            bool result = false;
            int size = sequence.Length;
            String[] meta = { "\\", CARET, DOLLAR, DOT, "[", "]", "*", "+", QUESTION };
            int count = meta.Length;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    String sample = sequence.Substring(j, 1);
                    if (sample.CompareTo(meta[i]) == 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private bool regularExpressionEnclosed(String sequence)
        {
            // Both flags are reset on every call, so they reflect only this argument; re is
            // written only when the text turns out to be enclosed.
            case_sensitive = true;
            enclosed = false;
            int end = sequence.Length;
            // Fewer than two characters can't hold both slashes; "//" passes and yields an empty
            // re.
            if (end < 2) return enclosed;
            String border;
            border = sequence.Substring(0, 1);
            if (SLASH.CompareTo(border) == 0)
            {
                end = end - 1;
                border = sequence.Substring(end);
                if (SLASH.CompareTo(border) == 0)
                {
                    case_sensitive = true;
                    enclosed = true;
                    re = sequence.Substring(1, end - 1);
                }
                else
                {
                    // For "/abc/i" the last character "i" is not a slash, so end steps back once
                    // more and the last two characters "/i" are compared; re becomes "abc" and
                    // case_sensitive false. For "/abc/" re is also "abc".
                    end = end - 1;
                    border = sequence.Substring(end);
                    if (INSENSITIVE.CompareTo(border) == 0)
                    {
                        case_sensitive = false;
                        enclosed = true;
                        re = sequence.Substring(1, end - 1);
                    }
                }
            }
            return enclosed;
        }

        private bool sequenceOfQuestionMarks(String sequence)
        {
            // valid turns true at the first character that is not "?", so the method returns true
            // only when every character is "?", the empty string included. sequence_of_dots gets
            // one "." per leading "?", so "??x" gives ".." and false.
            bool valid = false;
            int size = sequence.Length;
            String sample;
            StringBuilder construct = new StringBuilder();
            for (int i = 0; i < size; i++)
            {
                sample = sequence.Substring(i, 1);
                if (QUESTION.CompareTo(sample) == 0)
                {
                    construct.Append(DOT);
                }
                else
                {
                    valid = true;
                    break;
                }
            }
            sequence_of_dots = construct.ToString();
            return !valid;
        }

        private bool starBodyStar(String sequence)
        {
            bool result = false;
            int end = sequence.Length;
            // Needs at least "**"; body is the text between the first and last character.
            if (end < 2) return result;
            String isStar;
            isStar = sequence.Substring(0, 1);
            if (STAR.CompareTo(isStar) == 0)
            {
                end = end - 1;
                isStar = sequence.Substring(end);
                if (STAR.CompareTo(isStar) == 0)
                {
                    String body;
                    body = sequence.Substring(1, end - 1);
                    // A body with meta characters is kept only when it is a lone dot, so "*.*"
                    // gives "^.*\..*$"; a plain body such as "*log*" gives "^.*log.*$".
                    if (metaCharacterIncluded(body))
                    {
                        included = true;
                        if (DOT.CompareTo(body) == 0)
                        {
                            re = CARET + DOT_STAR + BACKSLASH_DOT + DOT_STAR + DOLLAR;
                            result = true;
                        }
                    }
                    else
                    {
                        re = CARET + DOT_STAR + Regex.Escape(body) + DOT_STAR + DOLLAR;
                        result = true;
                    }
                }
            }
            return result;
        }

        private bool typical(String sequence)
        {
            // Order matters: headStarDotTail runs first and already turns a lone "*" into "^.*$",
            // and a helper that fails may still leave included set.
            if (headStarDotTail(sequence)) return true;
            else if (starBodyStar(sequence)) return true;
            else if (headQuestionsDotTail(sequence)) return true;
            else if (DOT.CompareTo(sequence) == 0)
            {
                re = CARET + DOT_STAR + DOLLAR;
                // A lone dot matches every name and also marks subdirectories, which
                // throughSubdirectories reports.
                subdirectories = true;
                return true;
            }
            else if (STAR.CompareTo(sequence) == 0)
            {
                re = CARET + DOT_STAR + DOLLAR;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// A fallback that escapes ^, $, ., (, ), {, }, | and + and turns ? into . and * into .*. It
        /// also turns "[!" into "[^"; other characters, including brackets and backslashes, are
        /// copied as they are.
        /// </summary>
        private void replaceWildCardsOneByOne(String sequence)
        {
            int size = sequence.Length;
            String sample;
            String bracket;
            StringBuilder construct = new StringBuilder();
            construct.Append(CARET);
            for (int i = 0; i < size; i++)
            {
                sample = sequence.Substring(i, 1);
                if (BRACKET.CompareTo(sample) == 0)
                {
                    // Two characters are taken only when a second one exists, so a trailing "[" is safe.
                    bracket = (i + 1 < size) ? sequence.Substring(i, 2) : sample; // [! combination or brackets next to each other
                    // For "[!a]*.log": "[!" becomes "[^", "a" and "]" are copied, "*" becomes ".*"
                    // and "." becomes "\.", giving "^[^a].*\.log$".
                    if (BRACKET_EXCLAMATION.CompareTo(bracket) == 0)
                    {
                        construct.Append(BRACKET_CARET);
                        ++i; // also skip over exclamation point
                    }
                    else
                    {
                        construct.Append(BRACKET); // plain left bracket
                    }
                }
                else if (CARET.CompareTo(sample) == 0) construct.Append(BACKSLASH_CARET);
                else if (DOLLAR.CompareTo(sample) == 0) construct.Append(BACKSLASH_DOLLAR);
                else if (DOT.CompareTo(sample) == 0) construct.Append(BACKSLASH_DOT);
                else if (QUESTION.CompareTo(sample) == 0) construct.Append(DOT);
                else if (STAR.CompareTo(sample) == 0) construct.Append(DOT_STAR);
                else if (OPERATORS.IndexOf(sample) >= 0) construct.Append(Regex.Escape(sample));
                else construct.Append(sample);
            }
            construct.Append(DOLLAR);
            re = construct.ToString();
        }

        // public /////////////////////////////////////////////////////////////////////

        public WildCardToRegularExpression(String argument)
        {
            // case_sensitive starts true, and only an enclosed /.../i form turns it false.
            case_sensitive = true;
            // Without meta characters the text can still be enclosed, such as "/abc/i"; otherwise
            // it is matched literally, so "readme" gives "^readme$" and an empty argument gives
            // "^$".
            if (metaCharacterIncluded(argument))
            {
                included = true;
                // The empty statements mean a successful check has already set re. The order is
                // enclosed form, then common shapes, then the character fallback; for "a.b" no
                // shape fits and the fallback gives "^a\.b$".
                if (regularExpressionEnclosed(argument)) ;
                else if (typical(argument)) ;
                else replaceWildCardsOneByOne(argument);
            }
            else if (regularExpressionEnclosed(argument)) ;
            else re = CARET + Regex.Escape(argument) + DOLLAR; // basic wild card literal filename
        }
        /// <summary>
        /// metaCharacter is true only when the argument held one of the listed meta characters,
        /// even if the enclosed path then set re.
        /// </summary>
        public bool metaCharacter() { return included; }
        public bool regularExpression() { return enclosed; }
        public bool throughSubdirectories() { return subdirectories; }
        public bool caseSensitive() { return case_sensitive; }
        /// <summary>
        /// Returns the anchored pattern, or for enclosed input the text between the slashes as it
        /// stands, without added anchors.
        /// </summary>
        public String converted() { return re; }
    }
}
