/*
 * Prints the scene's view, then answers each typed line until input ends or "quit".
 */
using System;

public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        Console.WriteLine(scene.View());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(scene.Command(line));
    }
}
