/*
 * Reads the exe's compiled WPF resources and checks that they hold the main window's BAML and, for
 * each of four themes, a core and a toolkit implicit-style BAML.
 */
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using Xunit;

namespace SkyrimFalloutVRConfigurationTool.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void ExeHoldsMainWindowAndTheThemesSetThemeLoads()
        {
            var keys = new List<string>();
            // Resource keys in g.resources are stored in lowercase, so the expected names below
            // are lowercase too.
            using (var reader = new ResourceReader(typeof(Tweaks).Assembly.GetManifestResourceStream("SkyrimFalloutVRConfigurationTool.g.resources")))
            {
                IDictionaryEnumerator entry = reader.GetEnumerator();
                while (entry.MoveNext())
                    keys.Add((string)entry.Key);
            }

            Assert.Contains("mainwindow.baml", keys);
            // Four themes times two parts gives eight keys that must be present.
            foreach (var theme in new[] { "metrodark/metrodark", "metrodarkcheckbox/metrodark", "metrolight/metro", "metrolightcheckbox/metro" })
                foreach (var part in new[] { "core", "toolkit" })
                    Assert.Contains("themes/" + theme + ".mscontrols." + part + ".implicit.baml", keys);
        }
    }
}
