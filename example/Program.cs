// The start of TypingPro outside Unity: builds the scene, starts it and reads commands from standard input, one a line
// (see README.md): key ids, `wait <seconds>`, `click <Type>[#n].<Method> [args…]`, `screen`.
using System;

namespace TypingPro.Example
{
    public static class Program
    {
        public static void Main()
        {
            var host = new Host();
            host.Start();
            Print(host.Changes());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Print(host.Command(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
        }

        static void Print(System.Collections.Generic.IEnumerable<string> lines)
        {
            foreach (var l in lines) Console.WriteLine(l);
        }
    }
}
