/*
 * Program name and version as shown in the window title, the status bar, message boxes and the
 * about box. The version is the assembly's version, set here because the build writes no assembly
 * information.
 */
[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]

namespace GalmeLioConverter
{
    public static class Version
    {
        public static string ProgramName()
        {
            return "GalmeLioConverter";
        }

        public static string VersionString()
        {
            return typeof(Version).Assembly.GetName().Version.ToString();
        }
    }
}
