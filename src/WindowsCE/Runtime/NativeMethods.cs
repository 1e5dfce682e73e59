/*
 * Collects constants and coredll declarations for Windows CE calls: window focus, cursor loading
 * and setting, special folder paths and showing the software input method. The enums give names to
 * flag and code values used with such calls. In the shown code, only LoadCursor and SetCursor are
 * called, both from WaitCursor.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Zentevo.WindowsCE.Runtime
{
    internal class NativeMethods
    {
        [Flags]
        internal enum ShellGetFileInfoFlags : uint
        {
            SmallIcon = 0x00000001,
            /// <summary>
            /// LargeIcon is zero, so it is what the flags mean whenever SmallIcon is not set.
            /// </summary>
            LargeIcon = 0x00000000,
            Icon = 0x00000100
        }

        internal enum DeviceCaps
        {
            BitsPixel = 12
        };

        internal enum SmsMode
        {
            Receive = 0x00000001,
            Send = 0x00000002
        }

        internal enum SmsDataEncoding
        {
            Optimal = 0x00000000,
            Gsm = 0x00000001,
            Ucs2 = 0x00000002
        }

        internal enum CallFlags
        {
            Default = 0x0000001,
            PromptBeforeCalling = 0x0000002,
        }

        internal enum Win32Error : int
        {
            NotSupported = 50,
            InsufficientBuffer = 122
        }

        internal enum StockObject : int
        {
            WhiteBrush = 0,
            DefaultPalette = 15
        }

        internal enum DrawIconFlags
        {
            Mask = 0x1,
            Image = 0x2,
            /// <summary>
            /// Normal combines both bits, giving 3.
            /// </summary>
            Normal = DrawIconFlags.Image | DrawIconFlags.Mask
        }

        [Flags]
        internal enum LocalAllocFlags : uint
        {
            Fixed = 0x0000,
            ZeroInit = 0x0040,
            Pointer = 0x0040
        }

        internal enum PaletteUsage : uint
        {
            RgbColors = 0,
            PaletteColors = 1
        }

        internal enum RegistryValueType
        {
            Unknown = 0,
            StringZero = 1,
            StringZeroExpandable = 2,
            DoubleWord = 4,
        }

        internal enum KernelIoControlCode
        {
            /// <summary>
            /// Built like a device I/O control code, with the device type in the high word and the
            /// function number shifted left two bits, then the method and access bits. Here 0x101
            /// &lt;&lt; 16 gives 0x01010000 and 21 &lt;&lt; 2 gives 0x54; the two zero constants
            /// add nothing, so the value is 0x01010054.
            /// </summary>
            HalGetDeviceId = (FileDeviceHal << 16) | (21 << 2) | MethodBuffered | FileAnyAccess,
        }

        /// <summary>
        /// These constants feed HalGetDeviceId; being zero, they add no bits to the code.
        /// </summary>
        private const int MethodBuffered = 0;
        private const int FileAnyAccess = 0;
        private const int FileDeviceHal = 0x00000101;

        [DllImport("coredll", EntryPoint = "GetFocus")]
        internal static extern IntPtr GetFocus();

        [DllImport("coredll", EntryPoint = "LoadCursor")]
        internal static extern int LoadCursor(int instanceHandle, int cursorId);

        [DllImport("coredll", EntryPoint = "SetCursor")]
        internal static extern int SetCursor(int cursorHandle);

        /// <summary>
        /// The folder path is written into the caller's StringBuilder, which must already have
        /// enough capacity, and create is passed as an int flag.
        /// </summary>
        [DllImport("coredll", EntryPoint = "SHGetSpecialFolderPath")]
        internal static extern int ShellGetSpecialFolderPath(IntPtr ownerHandle, StringBuilder path, int folder, int create);

        [DllImport("coredll", EntryPoint = "SipShowIM")]
        internal static extern bool SipShowInputMethod(int flags);
    }
}
