// The host example's entry: starts the app under AppHost and reads commands, one a line, from
// standard input until `quit` or the end of input.
using System;

public static class Program
{
    public static void Main()
    {
        using (AppHost host = new AppHost())
        {
            Console.WriteLine("ready");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    string output = host.Run(line);
                    Console.Write(output.Length == 0 || output.EndsWith("\n") ? output : output + "\n");
                    Console.WriteLine("ok");
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
        }
    }
}
