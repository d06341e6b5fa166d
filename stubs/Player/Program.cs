// Stand-in for the Unity player: the start of the program (filled by the engine stand-in's issue).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.Error.WriteLine("Player: the engine stand-in and Startup are not in the build yet.");
        return 0;
    }
}
