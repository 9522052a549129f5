/*
 * Switches the WPF application's theme and manages a per-executable CPU priority value in the
 * Windows registry. Theme keeps a lazily built table of four dictionary pairs and swaps the pair
 * that is merged into the application resources. CPU counts physical cores through WMI, and it
 * reads, writes or deletes CpuPriorityClass under Image File Execution Options for a given
 * executable name. SetPriority and RemovePriorities first ask IsPrioritySet about the current
 * state, then require administrator rights, and report problems in message boxes and the debug
 * log.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows;

namespace SkyrimFalloutVRConfigurationTool
{
    public class Tweaks
    {
        public class Theme
        {
            /// <summary>
            /// Holds the dictionaries merged by the last SetTheme call; it starts empty, so the
            /// first call has nothing to remove.
            /// </summary>
            static ResourceDictionary[] CurrentlyLoaded = new ResourceDictionary[0];
            /// <summary>
            /// Maps theme numbers 0 to 3 to their dictionary pairs and is filled on the first
            /// SetTheme call.
            /// </summary>
            static Dictionary<int, ResourceDictionary[]> Resources = new Dictionary<int, ResourceDictionary[]>();

            /// <summary>
            /// Accepts 0 Dark, 1 Light, 2 Dark2 or 3 Light2; any other number makes the dictionary
            /// lookup throw KeyNotFoundException.
            /// </summary>
            public static void SetTheme(int theme)
            {
                if (Resources.Count == 0)
                {
                    Resources.Add(0, Dark());
                    Resources.Add(1, Light());
                    Resources.Add(2, Dark2());
                    Resources.Add(3, Light2());
                }

                // The previous pair is removed before the new one is added, so the implicit styles
                // of only one theme are merged at a time.
                foreach (var x in CurrentlyLoaded)
                    Application.Current.Resources.MergedDictionaries.Remove(x);

                CurrentlyLoaded = Resources[theme];

                foreach (var x in CurrentlyLoaded)
                    Application.Current.Resources.MergedDictionaries.Add(x);
            }

            /// <summary>
            /// Each builder returns a new pair of dictionaries from relative paths, with core
            /// control styles first and toolkit styles second.
            /// </summary>
            private static ResourceDictionary[] Light()
            {
                return new ResourceDictionary[] {
                    new ResourceDictionary { Source = new Uri("Themes/MetroLight/Metro.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroLight/Metro.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }

            private static ResourceDictionary[] Light2()
            {
                return new ResourceDictionary[] {
                    new ResourceDictionary { Source = new Uri("Themes/MetroLightCheckBox/Metro.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroLightCheckBox/Metro.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }

            private static ResourceDictionary[] Dark()
            {
                return new ResourceDictionary[] {
                    new ResourceDictionary { Source = new Uri("Themes/MetroDark/MetroDark.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroDark/MetroDark.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }

            private static ResourceDictionary[] Dark2()
            {
                return new ResourceDictionary[] {
                    new ResourceDictionary { Source = new Uri("Themes/MetroDarkCheckBox/MetroDark.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroDarkCheckBox/MetroDark.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }
        }


        public class CPU
        {
            /// <summary>
            /// These are the values written as CpuPriorityClass; they are parsed as integers when
            /// compared and stored, so "00000003" counts as 3.
            /// </summary>
            public static readonly string High = "00000003";
            public static string Medium = "00000004";
            public static string Low = "00000005";

            

            /// <summary>
            /// Sums NumberOfCores over every Win32_Processor instance, so two processors of 4 cores
            /// give 8; 0 means that no processor was listed or that a WMI or parse error occurred.
            /// </summary>
            public static int CoreCount()
            {
                int coreCount = 0;
                try
                {
                    using (var searcher = new ManagementObjectSearcher("Select NumberOfCores from Win32_Processor"))
                    using (var items = searcher.Get())
                    {
                        foreach (var item in items)
                        {
                            // Each management object is disposed as soon as its core count has
                            // been read.
                            using (item)
                                coreCount += int.Parse(item["NumberOfCores"].ToString());
                        }
                    }
                }
                catch
                {
                    coreCount = 0;
                }

                return coreCount;
            }

            //returns true if the key is found, use it for detection
            public static bool IsPrioritySet(string process, string pri = "")
            {
                // Reads Image File Execution Options\<process>\PerfOptions. With pri empty, the
                // result says whether a non-blank CpuPriorityClass exists; otherwise it says
                // whether the stored value equals int.Parse(pri), e.g. stored DWORD 3 and pri
                // "00000003" both give "3". A missing key, a non-numeric pri or any registry error
                // gives false.
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\{0}\PerfOptions", process), false))
                    {
                        if (key == null)
                        {
                            log.Write("Priority key isn't set at all");
                            return false;
                        }


                        // A missing value falls back to the empty string, so it counts as not
                        // found instead of throwing.
                        var regvalue = key.GetValue("CpuPriorityClass", string.Empty).ToString();
                        bool found = !string.IsNullOrWhiteSpace(regvalue);

                        if (!found)
                            log.Write("CpuPriorityClass exists, but has no value, that's not normal");

                        if (string.IsNullOrEmpty(pri))
                            //they didn't define a priority, return whether it was found or not
                            return found;

                        return regvalue == int.Parse(pri).ToString();
                    }
                }
                catch (Exception e)
                {
                    log.Write("Unexpected error when checking CPU Priority");
                    log.Write(e.Message);
                    return false;
                }
            }


            public static bool SetPriority(string process, string pri)
            {
                // int.Parse runs here, outside the try, so a non-numeric pri throws out of this
                // method before anything is checked.
                log.Write(string.Format("Setting {0} to priority {1}", process, int.Parse(pri)));

                // A key that already holds this value counts as success and needs no admin rights.
                if (IsPrioritySet(process, pri))
                {
                    log.Write("Priority was already set to this value! doing nothing...");
                    return true;
                }
                // When AmIAdmin.check() is false, the write under HKEY_LOCAL_MACHINE is refused
                // early with a message box instead of an exception.
                if (!AmIAdmin.check())
                {
                    MessageBox.Show(Application.Current.MainWindow, "You are trying to access a feature that requires administrative Privliges [High Cpu Priority]. Please start this as administrator and try again.");
                    log.Write("You're not an admin and you tried to set a value in the registry... oops");
                    return false;
                }
                try
                {
                    // The parent is opened writable because the subkeys are created through it.
                    using (RegistryKey parent = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options", true))
                    {
                        if (parent == null)
                        {
                            log.Write("Your Registry is missing 'SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Image File Execution Options' which is a very odd thing, not setting priorty");
                            return false;
                        }

                        var perf = string.Format(@"{0}\PerfOptions", process);
                        // These existence tests open read-only keys. CreateSubKey also creates any
                        // missing intermediate keys. Each key opened here is disposed after use.
                        using (var key = parent.OpenSubKey(process))
                            if (key == null)
                                parent.CreateSubKey(process)?.Dispose();

                        using (var key = parent.OpenSubKey(perf))
                            if (key == null)
                                parent.CreateSubKey(perf)?.Dispose();

                        // The key is reopened writable for the final write; the string pri is
                        // stored as a DWORD number, so "00000003" becomes 3.
                        using (var key = parent.OpenSubKey(perf, true))
                            key.SetValue("CpuPriorityClass", pri, RegistryValueKind.DWord);
                    }
                    log.Write("Value was set successfully!");
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show(Application.Current.MainWindow, "Problem Writing the CPU High Priority Tweak to the Registry, try running this program as Administrator", e.Message);
                    log.Write("Problem Writing the CPU High Priority Tweak to the Registry, try running this program as Administrator.");
                    log.Write(e.Message);
                }

                // This line is reached only after the catch above has reported an exception.
                return false;
            }

            //this will remove any subfolders, not just the priority
            public static bool RemovePriorities(string process)
            {
                log.Write(string.Format("Removing CPU Priority Tweak for: {0}", process));

                // Only a non-blank CpuPriorityClass is checked, so a process key without that
                // value is left in place and reported as success.
                if (!IsPrioritySet(process))
                {
                    log.Write("Priority isn't set, not doing anything");
                    return true;
                }

                if (!AmIAdmin.check())
                {
                    MessageBox.Show(Application.Current.MainWindow, "You are trying to access a feature that requires administrative Privliges [High Cpu Priority]. Please start this as administrator and try again.");
                    log.Write("You're not an admin and you tried to set a value in the registry... oops");
                    return false;
                }

                try
                {
                    using (var parent = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options", true))
                    {
                        // Deletes the whole <process> key with every subkey, not only PerfOptions;
                        // the false argument stops a missing key from throwing.
                        parent.DeleteSubKeyTree(process, false);      
                    }
                    log.Write("CPU Priority tweak has been removed!");
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show(Application.Current.MainWindow, "Looks like you tried accessing the registry without proper permissions. Shame on you!\n" + e.Message);
                    log.Write("Looks like you tried accessing the registry without proper permissions.");
                    log.Write(e.Message);
                }

                return false;
            }

        }



    }
}
