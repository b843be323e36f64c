using System;
using System.IO;

namespace TordeRel.Tests
{
    /// <summary>
    /// What an action writes to the console, where the Unity stand-in's Debug logs.
    /// </summary>
    static class ConsoleLog
    {
        public static string Of(Action action)
        {
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);

            try
            {
                action();
            }
            finally
            {
                // Restored in finally so a throwing action cannot leave later tests writing into
                // this log.
                Console.SetOut(console);
            }

            return log.ToString();
        }
    }
}
