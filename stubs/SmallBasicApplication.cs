// Replacement of the Small Basic runtime library: start and end need nothing here.
namespace Microsoft.SmallBasic.Library.Internal;

public static class SmallBasicApplication
{
    public static void BeginProgram() { }
    public static void EndProgram() { }
}
