/*
 * Gives each test a fresh temporary folder, writes and reads UTF-8 files in it, and runs sh
 * command lines there against the built ZentaNo, DirG and SideAce under mono, keeping the exit
 * code and both output streams. Bin finds each program's build output from the test assembly's own
 * location, and Dispose removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// A temporary working folder, and the built programs run there under mono as the README starts
    /// them: shell functions zentano, dirg and sideace, MONO_IOMAP=all, a UTF-8 LANG, stubs/ on PATH.
    /// </summary>
    class Run : IDisposable
    {
        public static readonly string ROOT = FindRoot();
        /// <summary>
        /// The folder above the assembly's folder names the build configuration, which Bin reuses
        /// to pick each program's build.
        /// </summary>
        static readonly string CONFIGURATION = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;

        /// <summary>
        /// A new GUID in N form gives each Run its own folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "zentano-" + Guid.NewGuid().ToString("N"));
        public string Out, Err;

        public Run()
        {
            Directory.CreateDirectory(Dir);
        }

        static string FindRoot()
        {
            // Climbs from the assembly's folder to the nearest folder that holds stubs, the root
            // that Bin and PATH use.
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "stubs"))) d = d.Parent;
            return d.FullName;
        }

        public static string Bin(string part)
        {
            return Path.Combine(ROOT, part, "bin", CONFIGURATION, "net48");
        }

        public string At(string name)
        {
            return Path.Combine(Dir, name);
        }

        public Run Write(string name, string text)
        {
            // No byte order mark is written, and Read decodes the same way, so file text compares
            // directly with the test's strings.
            return Write(name, new UTF8Encoding(false).GetBytes(text));
        }

        public Run Write(string name, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(At(name)));
            File.WriteAllBytes(At(name), bytes);
            return this;
        }

        public string Read(string name)
        {
            return File.ReadAllText(At(name), new UTF8Encoding(false));
        }

        /// <summary>Runs a command line in sh in the folder; returns the exit code.</summary>
        public int Sh(string command, int seconds = 60)
        {
            string prelude =
                "zentano() { mono \"" + Bin("001_ZentaNo") + "/ZentaNo.exe\" \"$@\"; }\n" +
                "dirg() { mono \"" + Bin("002_DirG") + "/DirG.exe\" \"$@\"; }\n" +
                "sideace() { mono \"" + Bin("003_SideAce") + "/SideAce.exe\" \"$@\"; }\n";
            ProcessStartInfo start = new ProcessStartInfo("/bin/sh");
            // Mono splits Arguments as a POSIX shell does, so the script goes single-quoted.
            start.Arguments = "-c '" + (prelude + command).Replace("'", "'\\''") + "'";
            start.WorkingDirectory = Dir;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.RedirectStandardInput = true;
            start.StandardOutputEncoding = new UTF8Encoding(false);
            start.StandardErrorEncoding = new UTF8Encoding(false);
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["LANG"] = "C.UTF-8";
            start.EnvironmentVariables["MONO_PATH"] = Bin("003_SideAce");
            start.EnvironmentVariables["PATH"] = Path.Combine(ROOT, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process p = Process.Start(start))
            {
                // Closing standard input at once gives a command that reads it without a pipe an
                // end of input instead of a wait.
                p.StandardInput.Close();
                // Both streams are drained in the background, so a full pipe on one cannot stall
                // the process.
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                Task<string> error = p.StandardError.ReadToEndAsync();
                // After the time limit the process is killed, and the second wait lets it finish
                // before ExitCode is read.
                if (!p.WaitForExit(seconds * 1000)) p.Kill();
                p.WaitForExit();
                // CRLF becomes LF, so tests compare against \n alone.
                Out = output.Result.Replace("\r\n", "\n");
                Err = error.Result.Replace("\r\n", "\n");
                return p.ExitCode;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
