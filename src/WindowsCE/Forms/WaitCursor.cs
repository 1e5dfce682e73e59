/*
 * Shows the system wait cursor on construction and clears it on Dispose or finalisation, so it can
 * wrap a slow operation in a using block. Show and Hide can also be called on their own without an
 * instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zentevo.WindowsCE.Runtime;

namespace Zentevo.WindowsCE.Forms
{
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "System.Object implements ComVisible")]
    public class WaitCursor : System.IDisposable
    {
        bool _disposed;

        public WaitCursor()
        {
            Show();
        }

        ~WaitCursor()
        {
            Dispose(false);
        }

        public static void Show()
        {
            const int IDC_WAIT = 32514;

            // IDC_WAIT selects the system wait cursor; a zero handle means loading failed, and the
            // current cursor is left unchanged.
            int waitCursorHandle = NativeMethods.LoadCursor(0, IDC_WAIT);

            if (waitCursorHandle != 0)
            {
                NativeMethods.SetCursor(waitCursorHandle);
            }
        }

        public static void Hide()
        {
            // A zero cursor handle removes the cursor from the screen.
            NativeMethods.SetCursor(0);
        }

        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Double Dispose is not a problem in this instance.")]
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes a second Dispose, or the finalizer running after Dispose, do nothing.
            if (_disposed) return;

            Hide();
            _disposed = true;
        }
    }
}
