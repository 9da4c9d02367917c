// The start's scene building (Unity's part): loads SplashScene and plays the actions read from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.RegisterAll();
        Engine.LoadScene(Scenes.First);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
            }
            Commands.Run(line, Console.Out);
        }
        Engine.Quit();
    }
}
