using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is shared: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's scene, freshly built, played through its script reader, with what it printed
public class Round
{
    public const string Ready = "0 pad1.A 1\n0 pad2.A 1\n0.6 pad1.A 0\n0.6 pad2.A 0";

    public GameScene scene;
    public List<string> lines = new List<string>();

    public Round(string dataFolder = null)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder ?? Directory.CreateTempSubdirectory().FullName);
        Engine.output = lines.Add;
        scene = GameScene.Build();
    }

    public void Play(string script)
    {
        InputScript.Play(InputScript.Read(script.Split('\n')));
    }

    public int Count(string text)
    {
        return lines.Count(line => line.EndsWith(" " + text));
    }

    // When the first line that ends with the text was printed
    public float When(string text)
    {
        return float.Parse(lines.First(line => line.EndsWith(" " + text)).Split(' ')[0], CultureInfo.InvariantCulture);
    }
}
