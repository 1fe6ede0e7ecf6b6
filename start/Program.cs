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
            try { Console.Write(Player.Execute(line)); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
            {
                Console.WriteLine("(" + line.Trim() + ": a number is missing or not a number)");
            }
        }
        if (!Player.Quit) Player.Execute("quit");
    }
}
