/*
 * Checks that log.Write adds lines to debug.log in the working directory only while log.debug is
 * true.
 */
using System.IO;
using Xunit;

namespace SkyrimFalloutVRConfigurationTool.Tests
{
    public class LogTests
    {
        [Fact]
        public void WritesToDebugLogOnlyWhenDebugIsOn()
        {
            File.Delete("debug.log");
            log.Write("hidden");
            Assert.False(File.Exists("debug.log"));

            log.debug = true;
            try
            {
                log.Write("one");
                log.Write("two");
            }
            finally
            {
                // Restored in finally because log.debug is static and shared by every test.
                log.debug = false;
            }
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines("debug.log"));
            File.Delete("debug.log");
        }
    }
}
