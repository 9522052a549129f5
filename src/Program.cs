/*
 * Starts the WPF application by hand. Three library file names go to EmbeddedAssembly.initialize
 * before any App exists, and then the App is created, its XAML is loaded and its message loop is
 * run.
 */
using System;
using System.Collections.Generic;

namespace SkyrimFalloutVRConfigurationTool
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            EmbeddedAssembly.initialize("SkyrimFalloutVRConfigurationTool", new List<string>() {
                "WPFToolkit.dll",
                "System.Windows.Controls.Layout.Toolkit.dll",
                "System.Windows.Controls.Input.Toolkit.dll"
            });
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }

}
