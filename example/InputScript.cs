/*
 * Reads an input script into timed lines and plays it against the engine. Read checks that each
 * line has a non-negative time, a known control and a value in that control's range. Play sorts
 * the lines and steps the engine frame by frame, passing each line to Apply as a key change or a
 * change to one pad's state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using XInputDotNetPure;

// The input script: lines "<seconds> <control> <value>", # starts a comment
public static class InputScript
{
    /// <summary>
    /// One parsed line: the time in seconds, never negative; the control as written, such as
    /// pad1.LX; and a value already checked against that control's range.
    /// </summary>
    public struct Line
    {
        public float time;
        public string control;
        public float value;
    }

    // A line it can't read throws, naming the line
    public static List<Line> Read(string[] text)
    {
        List<Line> lines = new List<Line>();
        for (int n = 0; n < text.Length; n++)
        {
            // A null separator splits on white space, and RemoveEmptyEntries drops the gaps. So
            // "1.5  pad1.A 1 # jump" gives "1.5", "pad1.A" and "1", and a blank or comment-only
            // line gives no parts.
            string[] parts = text[n].Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            // The checks short-circuit left to right, so the value is parsed only once the time is
            // good; the message counts lines from 1.
            if (parts.Length != 3 || !Number(parts[0], out float time) || time < 0 || !Number(parts[2], out float value) || !Fits(parts[1], value))
            {
                throw new FormatException("line " + (n + 1) + " can't be read: " + text[n]);
            }
            lines.Add(new Line { time = time, control = parts[1], value = value });
        }
        return lines;
    }

    static bool Number(string text, out float number)
    {
        // Invariant culture makes "0.5" read the same under any locale; a comma decimal such as
        // "0,5" is rejected.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static bool Fits(string control, float value)
    {
        // Buttons, d-pad directions and the four keys take only 0 or 1, triggers take any value
        // from 0 to 1, and stick axes take -1 to 1. Anything else, such as pad5.A or pad1.LT 2,
        // fails.
        if (Regex.IsMatch(control, @"^(pad[1-4]\.(A|B|Up|Down)|key\.[WSEQ])$"))
        {
            return value == 0 || value == 1;
        }
        if (Regex.IsMatch(control, @"^pad[1-4]\.[LR]T$"))
        {
            return value >= 0 && value <= 1;
        }
        return Regex.IsMatch(control, @"^pad[1-4]\.[LR][XY]$") && value >= -1 && value <= 1;
    }

    // Each control takes its value on the first frame at or after its time; the run stops at the
    // last line's time
    public static void Play(List<Line> script)
    {
        // OrderBy is stable, so lines with the same time keep their file order and the later one
        // is applied last.
        Line[] lines = script.OrderBy(line => line.time).ToArray();
        int next = 0;
        while (next < lines.Length)
        {
            // The 0.0001 margin absorbs float error in frame / 60, so a line at 0.5 s is applied
            // before frame 30's Step. Once the last lines are applied, one more Step runs and the
            // loop ends.
            while (next < lines.Length && lines[next].time <= Time.time + 0.0001f)
            {
                Apply(lines[next++]);
            }
            Engine.Step();
        }
    }

    static void Apply(Line line)
    {
        string[] parts = line.control.Split('.');
        if (parts[0] == "key")
        {
            Input.SetKey(Enum.Parse<KeyCode>(parts[1]), line.value == 1);
            return;
        }
        // A pad is connected from its first line
        PlayerIndex pad = (PlayerIndex)(parts[0][3] - '1');
        GamePadState state = GamePad.GetState(pad);
        state.IsConnected = true;
        // Used only by the button cases; the analog cases take the value itself.
        ButtonState button = line.value == 1 ? ButtonState.Pressed : ButtonState.Released;
        switch (parts[1])
        {
            case "A": state.Buttons.A = button; break;
            case "B": state.Buttons.B = button; break;
            case "Up": state.DPad.Up = button; break;
            case "Down": state.DPad.Down = button; break;
            case "LT": state.Triggers.Left = line.value; break;
            case "RT": state.Triggers.Right = line.value; break;
            case "LX": state.ThumbSticks.Left.X = line.value; break;
            case "LY": state.ThumbSticks.Left.Y = line.value; break;
            case "RX": state.ThumbSticks.Right.X = line.value; break;
            case "RY": state.ThumbSticks.Right.Y = line.value; break;
        }
        // The changed state is stored through SetState.
        GamePad.SetState(pad, state);
    }
}
