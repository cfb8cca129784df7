/*
 * Writes a message to error.txt, replacing earlier contents, and prints any IOException from that
 * write to standard error instead.
 */
using System;
using System.IO;

namespace ZentaNo
{
  public class Error
  {
    private const string EMPTY = "";
    private const string ERROR_TEXT = "error.txt";
    public static void handler(string messages)
    {
      try {
        StreamWriter sw = new StreamWriter(ERROR_TEXT);
        sw.WriteLine(messages);
        sw.Close();
      }
      catch (IOException e) {
        Console.Error.WriteLine(e);
      }
    }

    private string messages = EMPTY;
    /// <summary>
    /// Constructing an Error also writes m to the file at once.
    /// </summary>
    public Error(string m)
    {
      messages = m;
      handler(messages);
    }
    public string info()
    {
      return messages;
    }
  }
}
