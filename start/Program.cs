// The start: one command a line from standard input; see README.md.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Console.Write(Player.Start());
        string line;
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            if (Environment.GetEnvironmentVariable("PROGRAM_ECHO") == "1") Console.WriteLine("> " + line);
            Console.Write(Player.Execute(line));
        }
        if (!Player.Quit) Player.Execute("quit");
    }
}
