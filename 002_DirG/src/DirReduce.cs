using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DirG
{
    /// <summary>
    /// Prints the full path of every file whose name matches the wildcard, one a line, through
    /// every subdirectory, or in the current directory alone when reduceToCurrentDirectory (-g) is
    /// set; the output can serve as ZentaNo's fileName.txt.
    /// </summary>
    class DirReduce
    {
        private const string ALL_FILES = "*";
        private const string REGULAR_EXPRESSION_COLON = "Regular expression: ";

        private bool reduceToCurrentDirectory;          // -g, keep to the current directory
        private bool showRegularExpression;             // --re, show the converted expression first
        private string wildcard;

        public DirReduce(string wildcard, bool reduceToCurrentDirectory, bool showRegularExpression)
        {
            // No wildcard at all counts as a star, so "DirG -g" lists every file here.
            if (String.IsNullOrEmpty(wildcard)) wildcard = ALL_FILES;
            this.wildcard = wildcard;
            this.reduceToCurrentDirectory = reduceToCurrentDirectory;
            this.showRegularExpression = showRegularExpression;
        }

        public void run()
        {
            Regex compiled;
            WildCardToRegularExpression card = new WildCardToRegularExpression(wildcard);
            if (showRegularExpression) Console.WriteLine(REGULAR_EXPRESSION_COLON + card.converted());
            try
            {
                if (card.caseSensitive()) compiled = new Regex(card.converted());
                else compiled = new Regex(card.converted(), RegexOptions.IgnoreCase);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return;
            }
            // A lone dot walks every subdirectory even under -g.
            SearchOption option = SearchOption.AllDirectories;
            if (reduceToCurrentDirectory && !card.throughSubdirectories()) option = SearchOption.TopDirectoryOnly;
            string[] files = Directory.GetFiles(Directory.GetCurrentDirectory(), ALL_FILES, option);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (compiled.IsMatch(Path.GetFileName(file))) Console.WriteLine(file);
            }
        }
    }
}
