/*
 * Namespace-level copy of the ChooseColor flag values that are also nested in ColorDialog, plus a
 * sequential-layout MEMORYSTATUSEX record that matches the Win32 memory status structure.
 */
using System;
using System.Runtime.InteropServices;

namespace geoSync3
{
    /// <summary>
    /// Flags combine bitwise; RgbInit | FullOpen is 0x3.
    /// </summary>
    [Flags()]
    public enum ColorFlags : uint
    {
        RgbInit = 0x00000001,
        FullOpen = 0x00000002,
        PreventFullOpen = 0x00000004,
        SolidColor = 0x00000080,
        AnyColor = 0x00000100
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct MEMORYSTATUSEX
    {
        /// <summary>
        /// Win32 GlobalMemoryStatusEx expects dwLength to be set to the structure size before the
        /// call.
        /// </summary>
        internal uint dwLength;
        internal uint dwMemoryLoad;
        internal ulong ullTotalPhys;
        internal ulong ullAvailPhys;
        internal ulong ullTotalPageFile;
        internal ulong ullAvailPageFile;
        internal ulong ullTotalVirtual;
        internal ulong ullAvailVirtual;
        internal ulong ullAvailExtendedVirtual;
    }
}
