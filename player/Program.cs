/*
 * The start's console: boots the host, then reads typed commands, one a line, until quit or the
 * end of input.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.Execute(line);
            if (output != "") Console.WriteLine(output.TrimEnd('\n'));
        }
    }
}
