/*
 * Tests Tweaks.CPU.IsPrioritySet against values written straight under HKLM Image File Execution
 * Options, for a process name used only here. Writing there needs an elevated process. xUnit makes
 * a new instance for each test, so Dispose removes the key after every test.
 */
using Microsoft.Win32;
using System;
using Xunit;

// log.debug is shared by every test, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkyrimFalloutVRConfigurationTool.Tests
{
    public class IsPrioritySetTests : IDisposable
    {
        const string Options = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options";
        const string Process = "SkyrimFalloutVRConfigurationTool.Tests.exe";

        static void Store(object value, RegistryValueKind kind)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Options + @"\" + Process + @"\PerfOptions"))
            {
                key.SetValue("CpuPriorityClass", value, kind);
            }
        }

        public void Dispose()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Options, true))
            {
                // The ?. covers a missing Options key, and false stops an absent process subkey
                // from throwing.
                key?.DeleteSubKeyTree(Process, false);
            }
        }

        [Fact]
        public void NoKeyIsNotSet()
        {
            Assert.False(Tweaks.CPU.IsPrioritySet(Process));
        }

        [Fact]
        public void StoredValueIsComparedAsNumber()
        {
            Store(3, RegistryValueKind.DWord);
            Assert.True(Tweaks.CPU.IsPrioritySet(Process));
            Assert.True(Tweaks.CPU.IsPrioritySet(Process, Tweaks.CPU.High));
            Assert.False(Tweaks.CPU.IsPrioritySet(Process, Tweaks.CPU.Low));
            // The stored DWORD is expected to match Tweaks.CPU.High only, not Low and not the
            // lowercase text "high".
            Assert.False(Tweaks.CPU.IsPrioritySet(Process, "high"));
        }

        [Fact]
        public void BlankValueIsNotSet()
        {
            // A value made only of whitespace must count as not set.
            Store(" ", RegistryValueKind.String);
            Assert.False(Tweaks.CPU.IsPrioritySet(Process));
        }
    }
}
