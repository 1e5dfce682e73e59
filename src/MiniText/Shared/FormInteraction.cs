/*
 * Holds the application's user prompts: choosing the file to open at startup, confirming a close
 * when there are unsaved edits, showing info boxes and raising the main window. At startup,
 * GetStartupFileName falls back to a file dialog when no argument is given and returns null when
 * nothing usable was chosen. At close, CanClose checks the editor's dirty flag and asks the user
 * before allowing it.
 */
using System.IO;
using System.Windows.Forms;
using Zentevo.WindowsCE.Forms;

namespace Zentevo.MiniText.Shared
{
    public class FormInteraction
    {
        public static void BringMiniTextToFront()
        {
            // The window is found by its caption, so this works only once a window titled
            // "MiniText" exists; MainForm sets that caption before calling here.
            NativeMethods.SetForegroundWindow(NativeMethods.FindWindow(null, "MiniText"));
        }

        public static void InfoMessageBox(string message)
        {
            MessageBox.Show(message, "MiniText");
        }

        public static string GetStartupFileName(string[] args)
        {
            // With no arguments the user picks a file in a dialog, and cancelling that dialog also
            // yields null.
            if (args == null || args.Length == 0)
            {
                return GetFileName();
            }

            if (args.Length != 1)
            {
                InfoMessageBox("Usage: MiniText [filename]");
            }
            else if (File.Exists(args[0]) == false)
            {
                InfoMessageBox(string.Format("File not found: '{0}'", args[0]));
            }
            else
            {
                return args[0];
            }

            return null;
        }

        public static bool CanClose(MiniTextEditor miniTextEditor)
        {
            if (miniTextEditor.Dirty)
            {
                // Button2 makes No the default answer, so an accidental confirm keeps the form
                // open with its unsaved text.
                DialogResult dialogResult = MessageBox.Show(
                    "File not saved. Continue anyway?", "MiniText",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        static string GetFileName()
        {
            // The wait cursor is cleared first so that it does not stay over the open-file dialog.
            WaitCursor.Hide();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "All files (*.*)|*.*";

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            return dialog.FileName;
        }
    }
}
