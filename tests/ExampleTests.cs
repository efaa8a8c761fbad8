/*
 * Runs Program.Main over typed lines with the console streams swapped for strings, restoring both
 * in finally so a throwing Main cannot leave them redirected, and checks the printed screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    static string Run(string input, params string[] args)
    {
        Host.Reset();
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try { Program.Main(args); }
        finally
        {
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }
        return output.ToString();
    }

    [Fact]
    public void TypedLinesPlayTheMenuIntoTheLevel()
    {
        // "jump" is refused without running a frame, so the five accepted lines run 1 + 1 + 1 +
        // 300 + 150 = 453 frames.
        string screen = Run("down\nup\njump\nreturn\nwait 300\nright 150\n");
        Assert.Contains("Exit (640.00, 240.00) text \"Exit\" color (0.85, 0.84, 0.20, 1.00)", screen);
        Assert.Contains("sounds: Select", screen);
        Assert.Contains("can't read \"jump\"", screen);
        Assert.Contains("scene Act1", screen);
        Assert.Contains("Image (1500.00, 630.00) sprite ZoneName", screen);
        Assert.Contains("frame 453", screen);
        Assert.Contains("anim Running", screen);
        Assert.Contains("Seconds (120.00, 650.00) text \"09\"", screen);
    }
}
