/*
 * Runs the graph editor in-process with Keyboard as standard input, so each read checks window
 * pixels and supplies the next answer, and also as a mono process to check the exit path. The
 * third read throws EndOfStreamException, which ends _Main and is what the first test expects.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class GraphEditorTests
{
    // At each prompt, checks the window, then types a line.
    private class Keyboard : TextReader
    {
        private int asked;

        public override string ReadLine()
        {
            switch (asked++)
            {
                case 0:
                    AssertPixel(Color.BurlyWood, 25, 10);
                    AssertPixel(Color.SandyBrown, 55, 590);
                    AssertPixel(Color.Black, 25, 575);
                    AssertBars(200);
                    return "3";
                case 1:
                    // After the answers "3" and "500", bar 3 is redrawn with its top at row 300,
                    // which the next read checks.
                    return "500";
                default:
                    AssertBars(300);
                    throw new EndOfStreamException();
            }
        }
    }

    private static void AssertPixel(Color color, int x, int y)
    {
        var form = Application.OpenForms[0];
        var window = new Bitmap(form.Width, form.Height);
        // DrawToBitmap goes through Invoke because the window belongs to the background thread
        // that Show starts.
        form.Invoke((Action)(() => form.DrawToBitmap(window, form.ClientRectangle)));
        Assert.Equal(color.ToArgb(), window.GetPixel(x, y).ToArgb());
    }

    // Bar 3 ends at row bar3Top, the others at 200 (the 700 level).
    private static void AssertBars(int bar3Top)
    {
        for (var bar = 0; bar < 16; bar++)
        {
            var top = bar == 3 ? bar3Top : 200;
            // Bars sit 45.5 pixels apart starting at x 75, so bar 3 is checked at (int)211.5 =
            // 211.
            AssertPixel(Color.PaleTurquoise, (int)(75 + bar * 45.5), top - 5);
            AssertPixel(Color.Black, (int)(75 + bar * 45.5), top + 5);
        }
    }

    [Fact]
    public void StartDrawsAxesAndBarsThenEditReplacesBar()
    {
        Console.SetIn(new Keyboard());
        Assert.Throws<EndOfStreamException>(_SmallBasicProgram._Main);
    }

    [Fact]
    public void ExitSaysGoodbyeWaitsTwoSecondsAndEnds()
    {
        var run = Stopwatch.StartNew();
        var program = Process.Start(new ProcessStartInfo("mono", "GraphEditor.exe")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        program.StandardInput.WriteLine("exit");
        Assert.True(program.WaitForExit(30000));
        // An elapsed time of at least 2000 ms shows that the delay ran before the process ended.
        Assert.True(run.ElapsedMilliseconds >= 2000);
        Assert.Equal(0, program.ExitCode);
        Assert.Contains("Thanks for playing!\nThe program will end in 2 seconds\n", program.StandardOutput.ReadToEnd());
    }
}
