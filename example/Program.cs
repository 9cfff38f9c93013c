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
                    Console.Write(host.Run(line));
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
