/*
 * Writes messages to the console prefixed with I, W or E. The prefix joins the format string, so
 * braces in the message are placeholders filled from the arguments.
 */
using System;


namespace Melsatra
{
  public static class Logger
  {
    public static void Trace(string message, params object[] arguments)
    {
      Console.WriteLine("I: " + message, arguments);
    }

    public static void Warning(string message, params object[] arguments)
    {
      Console.WriteLine("W: " + message, arguments);
    }

    public static void Error(string message, params object[] arguments)
    {
      Console.WriteLine("E: " + message, arguments);
    }
  }
}
