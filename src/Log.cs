/*
 * Appends lines of text to debug.log in the working directory, but only while the static debug
 * switch is on.
 */
using System.IO;

namespace SkyrimFalloutVRConfigurationTool
{
    public static class log
    {
        public static bool debug = false;

        public static void Write(string text)
        {
            if (!debug) return;
            // The file is opened in append mode and closed again on every call.
            using (StreamWriter file = new StreamWriter("debug.log", true))
            {
                file.WriteLine(text);
            }
        }
    }
}
