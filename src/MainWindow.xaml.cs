/*
 * A WPF window that reads, sets and removes the CPU priority of the chosen game process through
 * Tweaks.CPU. It also switches the theme, turns debug logging on and off, and asks UpdateChecker
 * for a mod's latest version. Each priority button writes first and then calls ShowPriority, so
 * the label shows the value read back, not the value asked for.
 */
using System.Windows;
using System.Windows.Controls;

namespace SkyrimFalloutVRConfigurationTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            CoresText.Text = "CPU cores: " + Tweaks.CPU.CoreCount();
            // Set here rather than in XAML, so the handlers find every element in place.
            ThemeBox.SelectedIndex = 0;
            // Changing the selection raises Game_SelectionChanged, which fills PriorityText as
            // soon as the window opens.
            GameBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The process name whose Image File Execution Options key the CPU tweak writes.
        /// </summary>
        string Game
        {
            // The cast assumes every item is a ComboBoxItem and that one is selected. If nothing
            // is selected, this throws.
            get { return ((ComboBoxItem)GameBox.SelectedItem).Content.ToString(); }
        }

        /// <summary>
        /// Checks High, then Medium, then Low, and the first match wins. If none matches, the label
        /// reads "not set".
        /// </summary>
        void ShowPriority()
        {
            string set = "not set";
            if (Tweaks.CPU.IsPrioritySet(Game, Tweaks.CPU.High))
                set = "High";
            else if (Tweaks.CPU.IsPrioritySet(Game, Tweaks.CPU.Medium))
                set = "Medium";
            else if (Tweaks.CPU.IsPrioritySet(Game, Tweaks.CPU.Low))
                set = "Low";
            PriorityText.Text = "CPU priority: " + set;
        }

        private void Theme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the index is passed, so the order of items in ThemeBox decides which theme is
            // applied.
            Tweaks.Theme.SetTheme(ThemeBox.SelectedIndex);
        }

        private void Game_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowPriority();
        }

        private void High_Click(object sender, RoutedEventArgs e)
        {
            Tweaks.CPU.SetPriority(Game, Tweaks.CPU.High);
            ShowPriority();
        }

        private void Medium_Click(object sender, RoutedEventArgs e)
        {
            Tweaks.CPU.SetPriority(Game, Tweaks.CPU.Medium);
            ShowPriority();
        }

        private void Low_Click(object sender, RoutedEventArgs e)
        {
            Tweaks.CPU.SetPriority(Game, Tweaks.CPU.Low);
            ShowPriority();
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            // Afterwards ShowPriority should report "not set".
            Tweaks.CPU.RemovePriorities(Game);
            ShowPriority();
        }

        private void Debug_Changed(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, so a null (indeterminate) state counts as off.
            log.debug = DebugBox.IsChecked == true;
        }

        private void LatestVersion_Click(object sender, RoutedEventArgs e)
        {
            // A failure has already been shown in a message box and returns null.
            var version = UpdateChecker.LatestVersion(NexusGameBox.Text, ModIdBox.Text);
            if (version != null)
                VersionText.Text = "Latest version: " + version;
        }
    }
}
