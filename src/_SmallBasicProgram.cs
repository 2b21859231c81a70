/*
 * Draws a bar chart in the graphics window and lets the user change bar heights from the text
 * window. The y-axis pass records in y_axis the pixel height for each label value, which the edit
 * loop later looks up. Sixteen bars are line shapes whose names are kept in lines, indexed by x
 * value, so any bar can be removed and redrawn. All state is held in static Primitive fields used
 * by the single _Main method.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

internal sealed class _SmallBasicProgram
{
    /// <summary>
    /// Reused as the counter for all three drawing passes.
    /// </summary>
    private static Primitive i;
    private static Primitive y_axis;
    private static Primitive lines;
    private static Primitive x_choice;
    private static Primitive y_choice;

    private static void Main() => _Main();

    internal static void _Main()
    {
        SmallBasicApplication.BeginProgram();

        GraphicsWindow.Title = (Primitive)"Make your own graph";
        GraphicsWindow.Width = (Primitive)800d;
        GraphicsWindow.Height = (Primitive)600d;
        GraphicsWindow.Top = (Primitive)50d;
        GraphicsWindow.Left = (Primitive)50d;
        GraphicsWindow.BackgroundColor = (Primitive)"PaleTurquoise";
        GraphicsWindow.Show();
        TextWindow.Top = (Primitive)685d;
        TextWindow.Left = (Primitive)50d;

        // Corner block
        GraphicsWindow.BrushColor = (Primitive)"Black";
        GraphicsWindow.FillRectangle((Primitive)0d, (Primitive)550d, (Primitive)50d, (Primitive)50d);

        // Y axis
        GraphicsWindow.BrushColor = (Primitive)"BurlyWood";
        GraphicsWindow.FillRectangle((Primitive)0d, (Primitive)0d, (Primitive)50d, (Primitive)550d);
        GraphicsWindow.BrushColor = (Primitive)"Black";
        GraphicsWindow.FontSize = (Primitive)16d;
        i = (Primitive)100d;
        while (Primitive.ConvertToBoolean(i <= (Primitive)1000d))
        {
            // Labels 100 to 1000 sit at y = 550 - i/2, so 100 lands at 500 and 1000 at 50, fitting
            // the values into the 500 pixels above the x-axis band.
            GraphicsWindow.DrawBoundText((Primitive)0d, (Primitive)550d - i / (Primitive)2d, (Primitive)50d, i);
            // Stores y_axis[i] = 550 - i/2, keyed by label value, so a typed y value of 400 maps
            // to pixel 350.
            y_axis = Primitive.SetArrayValue((Primitive)550d - i / (Primitive)2d, y_axis, i);
            i += (Primitive)100d;
        }

        // X axis
        GraphicsWindow.BrushColor = (Primitive)"SandyBrown";
        GraphicsWindow.FillRectangle((Primitive)50d, (Primitive)550d, (Primitive)750d, (Primitive)50d);
        GraphicsWindow.BrushColor = (Primitive)"Black";
        GraphicsWindow.FontSize = (Primitive)16d;
        i = (Primitive)0d;
        while (Primitive.ConvertToBoolean(i <= (Primitive)15d))
        {
            // Labels 0 to 15 start at x 70 and step 45 pixels, ending at 745.
            GraphicsWindow.DrawBoundText((Primitive)70d + i * (Primitive)45d, (Primitive)560d, (Primitive)50d, i);
            i += (Primitive)1d;
        }

        // Bars
        i = (Primitive)0d;
        while (Primitive.ConvertToBoolean(i <= (Primitive)15d))
        {
            GraphicsWindow.BrushColor = (Primitive)"Black";
            GraphicsWindow.PenColor = (Primitive)"Black";
            // The 30-pixel pen turns each line into a bar; it is never reset, so redrawn bars keep
            // this width.
            GraphicsWindow.PenWidth = (Primitive)30d;
            // Each bar starts at 550 and rises to 200, the height of label 700; its shape name is
            // stored under its x index, and the 45.5 step puts bar 15 at 757.5.
            lines = Primitive.SetArrayValue(Shapes.AddLine((Primitive)75d + i * (Primitive)45.5, (Primitive)550d, (Primitive)75d + i * (Primitive)45.5, (Primitive)200d), lines, i);
            i += (Primitive)1d;
        }

        TextWindow.WriteLine((Primitive)"Welcome to the graphing program.  To exit, type 'exit'.");
        TextWindow.WriteLine((Primitive)"");
        while (true)
        {
            TextWindow.Write((Primitive)"What Line do you want to edit (Type in the X value): ");
            x_choice = TextWindow.Read();
            if (Primitive.ConvertToBoolean(x_choice == (Primitive)"exit"))
            {
                TextWindow.WriteLine((Primitive)"Thanks for playing!");
                TextWindow.WriteLine((Primitive)"The program will end in 2 seconds");
                // The delay leaves the farewell messages readable before Program.End stops the
                // program.
                Program.Delay((Primitive)2000d);
                Program.End();
                break;
            }
            TextWindow.Write((Primitive)"You Chose " + x_choice + (Primitive)".  What y coordinate do you want (chose the ones on y-axis): ");
            y_choice = TextWindow.Read();
            // The old bar is removed by its stored name first, otherwise both shapes would stay on
            // screen.
            Shapes.Remove(Primitive.GetArrayValue(lines, x_choice));
            // The top of the new bar comes from y_axis, and its name overwrites the entry so a
            // later edit removes this one.
            lines = Primitive.SetArrayValue(Shapes.AddLine((Primitive)75d + x_choice * (Primitive)45.5, (Primitive)550d, (Primitive)75d + x_choice * (Primitive)45.5, Primitive.GetArrayValue(y_axis, y_choice)), lines, x_choice);
        }

        TextWindow.PauseIfVisible();
        SmallBasicApplication.EndProgram();
    }
}
