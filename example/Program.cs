/*
 * Parses the input script named by the first argument other than --pad-test before building
 * anything, and returns 1 with a message when the path is missing or a line can't be read. It then
 * builds the pad test or the game scene and plays the script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// The start: builds the scene as the Unity scene would hold it, then plays the input script
public static class Program
{
    public static int Main(string[] args)
    {
        bool padTest = args.Contains("--pad-test");
        string path = args.FirstOrDefault(arg => arg != "--pad-test");
        if (path == null)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- [--pad-test] <input script>");
            return 1;
        }
        List<InputScript.Line> script;
        try
        {
            script = InputScript.Read(File.ReadAllLines(path));
        }
        catch (FormatException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        if (padTest)
        {
            GameScene.BuildPadTest();
        }
        else
        {
            GameScene.Build();
        }
        InputScript.Play(script);
        return 0;
    }
}
