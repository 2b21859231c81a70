// A replacement of the Small Basic runtime library, drawn with Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library;

public struct Primitive
{
    private string text;
    private Dictionary<string, Primitive> items;

    public static implicit operator Primitive(string text) => new Primitive { text = text };
    public static implicit operator Primitive(double number) => number.ToString(CultureInfo.InvariantCulture);
    public static explicit operator float(Primitive value) => (float)value.Number;

    private double? Parsed => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : null;
    internal double Number => Parsed ?? 0;

    public static Primitive operator +(Primitive a, Primitive b) => a.Parsed + b.Parsed is double sum ? sum : a.text + b.text;
    public static Primitive operator -(Primitive a, Primitive b) => a.Number - b.Number;
    public static Primitive operator *(Primitive a, Primitive b) => a.Number * b.Number;
    public static Primitive operator /(Primitive a, Primitive b) => a.Number / b.Number;
    public static Primitive operator <=(Primitive a, Primitive b) => Truth(a.Number <= b.Number);
    public static Primitive operator >=(Primitive a, Primitive b) => Truth(a.Number >= b.Number);
    public static Primitive operator ==(Primitive a, Primitive b) => Truth(a.ToString() == b.ToString());
    public static Primitive operator !=(Primitive a, Primitive b) => Truth(a.ToString() != b.ToString());

    private static Primitive Truth(bool value) => value ? "True" : "False";
    public static bool ConvertToBoolean(Primitive value) => value.text == "True";

    public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
    {
        var items = array.items ?? new();
        items[index.ToString()] = value;
        return new Primitive { items = items };
    }

    public static Primitive GetArrayValue(Primitive array, Primitive index) =>
        array.items?.TryGetValue(index.ToString(), out var value) == true ? value : "";

    public override string ToString() => text ?? "";
}

public static class GraphicsWindow
{
    // What is drawn, in order, with its shape name.
    private static readonly List<(string Name, Action<Graphics> Draw)> drawn = new();
    private static Form window;

    /// <summary>
    /// These are plain fields, read only when Show runs or a shape is added, so changing Title,
    /// Width or BackgroundColor after Show leaves the open window unchanged; in Small Basic they
    /// are properties that update the window at once.
    /// </summary>
    public static Primitive Title, Width, Height, Top, Left, BackgroundColor, BrushColor, PenColor, PenWidth, FontSize;

    public static void Show()
    {
        window = new Form
        {
            Text = Title.ToString(),
            ClientSize = new Size((int)Width.Number, (int)Height.Number),
            StartPosition = FormStartPosition.Manual,
            Location = new Point((int)Left.Number, (int)Top.Number),
            BackColor = Brush(BackgroundColor).Color,
        };
        window.Paint += (_, e) => { lock (drawn) drawn.ForEach(shape => shape.Draw(e.Graphics)); };
        new Thread(() => Application.Run(window)) { IsBackground = true }.Start();
        while (Application.OpenForms.Count == 0) Thread.Sleep(10);
    }

    public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
    {
        var brush = Brush(BrushColor);
        Add(null, g => g.FillRectangle(brush, (float)x, (float)y, (float)width, (float)height));
    }

    public static void DrawBoundText(Primitive x, Primitive y, Primitive width, Primitive text)
    {
        var brush = Brush(BrushColor);
        var font = new Font(FontFamily.GenericSansSerif, (float)FontSize, GraphicsUnit.Pixel);
        Add(null, g => g.DrawString(text.ToString(), font, brush, new RectangleF((float)x, (float)y, (float)width, (float)Height)));
    }

    internal static SolidBrush Brush(Primitive color) => new(ColorTranslator.FromHtml(color.ToString()));

    internal static void Add(string name, Action<Graphics> draw)
    {
        lock (drawn) drawn.Add((name, draw));
        window?.BeginInvoke((Action)window.Invalidate);
    }

    internal static void Remove(string name)
    {
        lock (drawn) drawn.RemoveAll(shape => shape.Name == name);
        window?.BeginInvoke((Action)window.Invalidate);
    }
}

public static class Shapes
{
    private static int count;

    public static Primitive AddLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2)
    {
        var name = "Line" + ++count;
        var pen = new Pen(GraphicsWindow.Brush(GraphicsWindow.PenColor), (float)GraphicsWindow.PenWidth);
        GraphicsWindow.Add(name, g => g.DrawLine(pen, (float)x1, (float)y1, (float)x2, (float)y2));
        return name;
    }

    public static void Remove(Primitive name) => GraphicsWindow.Remove(name.ToString());
}

// The console is the text window.
public static class TextWindow
{
    /// <summary>
    /// Setting these never moves the console, unlike Small Basic, which positions the text window.
    /// </summary>
    public static Primitive Top, Left;

    public static void Write(Primitive text) => Console.Write(text);
    public static void WriteLine(Primitive text) => Console.WriteLine(text);
    public static Primitive Read() => Console.ReadLine();

    /// <summary>
    /// This always prints the prompt and waits for a key, whereas Small Basic pauses only when the
    /// text window is showing.
    /// </summary>
    public static void PauseIfVisible()
    {
        Console.WriteLine("Press any key to continue...");
        Console.ReadKey(true);
    }
}

public static class Program
{
    public static void Delay(Primitive milliseconds) => Thread.Sleep((int)milliseconds.Number);
    public static void End() => Environment.Exit(0);
}
