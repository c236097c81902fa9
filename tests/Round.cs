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
    // Both ready up, so the game starts at 3.43 s
    public const string Ready = "0 pad1.A 1\n0 pad2.A 1\n0.6 pad1.A 0\n0.6 pad2.A 0\n";
    // Player 2 turns its half round, both charge and let go: the halves meet at 5.6 s
    public const string Join = "4 pad2.RX 0.837758\n4.75 pad2.RX 0\n5 pad1.RT 1\n5 pad2.RT 1\n5.5 pad1.RT 0\n5.5 pad2.RT 0\n";

    public GameScene scene;
    public List<string> lines = new List<string>();

    public XInputTestCS cube;

    public Round(string dataFolder = null, bool padTest = false)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder ?? Directory.CreateTempSubdirectory().FullName);
        Engine.output = lines.Add;
        if (padTest)
        {
            cube = GameScene.BuildPadTest();
        }
        else
        {
            scene = GameScene.Build();
        }
        lines.Clear();
    }

    public void Play(string script)
    {
        InputScript.Play(InputScript.Read(script.Split('\n')));
    }

    // Taps each control in turn, one every 0.2 s from the start
    public static string Taps(float start, params string[] controls)
    {
        return string.Concat(controls.Select((control, i) => Line(start + 0.2f * i, control, 1) + Line(start + 0.2f * i + 0.1f, control, 0)));
    }

    public static string Line(float time, string control, float value)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}\n", time, control, value);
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

    public float Gap(string first, string then)
    {
        return When(then) - When(first);
    }
}
