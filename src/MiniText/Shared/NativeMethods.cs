/*
 * Declares the coredll window functions used to locate a top-level window by class or caption and
 * to bring it to the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevo.MiniText.Shared
{
    public class NativeMethods
    {
        [DllImport("coredll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr windowHandle);

        [DllImport("coredll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string className, string windowName);
    }
}
