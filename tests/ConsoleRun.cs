using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Runs a program's Main as its user would, with the given typed input, and returns what it
    /// printed.
    /// </summary>
    static class ConsoleRun
    {
        public static string Main(Type program, string input)
        {
            return Capture(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new string[0] }), input);
        }

        public static string Capture(Action action, string input = "")
        {
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(input));
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
            }
            return output.ToString();
        }
    }
}
