/*
 * Checks the Debugging.Print formatter, the float and string extension methods, and the Lib
 * distance and curve helpers against fixed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Util;
using Util.ExtensionMethods;
using Xunit;

public class HelperTests
{
    [Fact]
    public void PrintShowsListsArraysAndDictionaries()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Console.Out is swapped for a StringWriter around the call so the printed text can be
        // compared.
        Debugging.Print(new List<int> { 1, 2 }, new[] { "a", null }, new Dictionary<string, int> { { "k", 1 } }, null);
        Console.SetOut(console);

        // Each argument prints as one line ending in \n, null included, and the whole output then
        // ends with Environment.NewLine.
        Assert.Equal("List<System.Int32>: (1, 2)\nArray<System.String>: [a, null]\nDictionary<System.String, System.Int32>: (k: 1)\nnull\n" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void ExtensionsAndLibMath()
    {
        float low = 1;
        // Above changes the local it is called on, so it takes its float by ref; it raises 1 to
        // the bound 2 and leaves 3 as it is.
        low.Above(2);
        float high = 3;
        high.Above(2);
        Assert.Equal((2f, 3f), (low, high));

        Assert.Equal("hel", "hello".Truncate(3));
        Assert.Equal("hi", "hi".Truncate(3));
        Assert.Equal("abc", "a-b-c".RemoveSubstring("-"));
        Assert.Equal("Vignette", "UnityEngine.Rendering.Vignette".GetFinalSection());
        Assert.Equal("plain", "plain".GetFinalSection());
        Assert.Equal(new Vector2(1, 3), new Vector3(1, 2, 3).RemoveY());

        Assert.Equal(5, Lib.Distance(3, 4));
        Vector2 p0 = new Vector2(0, 0), p1 = new Vector2(1, 2), p2 = new Vector2(4, 0);
        Assert.Equal(p0, Lib.Bezier(p0, p1, p2, 0));
        Assert.Equal(p2, Lib.Bezier(p0, p1, p2, 1));
        // A quadratic Bezier at t 0.5 weights the points 0.25, 0.5 and 0.25, giving 0.5·(1, 2) +
        // 0.25·(4, 0) = (1.5, 1).
        Assert.Equal(new Vector2(1.5f, 1), Lib.Bezier(p0, p1, p2, 0.5f));
    }
}
