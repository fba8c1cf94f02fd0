using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time.
public class GameTests
{
    // Feeds the example its lines, split at ';', and returns each `show` line as its name-value pairs.
    static List<Dictionary<string, string>> Play(string lines)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(lines.Replace(';', '\n')));
        Console.SetOut(output);
        Program.Main();
        return output.ToString().Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Split(' '))
            .Select(w => Enumerable.Range(0, w.Length / 2).ToDictionary(i => w[2 * i], i => w[2 * i + 1])).ToList();
    }

    static float[] At(string pair) => Array.ConvertAll(pair.Split(','), v => float.Parse(v, CultureInfo.InvariantCulture));

    [Fact]
    public void PlayGameLoadsLevelOneWithFullHealth()
    {
        var shown = Play("click PlayGame;frames 1;show").Single();
        Assert.Equal("1 3", shown["scene"] + " " + shown["health"]);
    }
}
