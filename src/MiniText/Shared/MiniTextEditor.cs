/*
 * Loads a text file into a TextBox, writes it back, and tracks whether the text has changed since.
 * The constructor reads the first ten bytes to choose between UTF-16 little-endian and the system
 * default code page. It throws NotSupportedException for files under ten bytes, or when those
 * bytes hold a zero outside the UTF-16 pattern. The TextBox's TextChanged event sets the dirty
 * flag, and loading or saving clears it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Zentevo.MiniText.Shared
{
    public class MiniTextEditor
    {
        readonly string _fileName;
        readonly Encoding _encoding;
        readonly TextBox _textBox;
        bool _dirty;

        public MiniTextEditor(string fileName, TextBox textBox)
        {
            _fileName = fileName;
            _textBox = textBox;
            // Detecting the encoding before attaching the handler means a rejected file throws
            // before the editor hooks into the TextBox.
            _encoding = GetEncoding();
            _textBox.TextChanged += TextBox_TextChanged;
        }

        public bool Dirty
        {
            get { return _dirty; }
        }

        public void ResetDirty()
        {
            _dirty = false;
        }

        public bool OpenFile()
        {
            // Refuses to reload over unsaved edits and reports that with false instead of
            // discarding them.
            if (_dirty)
            {
                return false;
            }

            using (StreamReader reader = new StreamReader(_fileName, _encoding))
            {
                _textBox.Text = reader.ReadToEnd();
                // Setting Text just raised TextChanged and marked the editor dirty, so the flag is
                // cleared afterwards; without this a freshly opened file would look unsaved.
                _dirty = false;
                return true;
            }
        }

        public void SaveFile()
        {
            // Passing false overwrites the file rather than appending; with Encoding.Unicode the
            // writer emits the FF FE mark, which IsUnicode recognises on the next open.
            using (StreamWriter writer = new StreamWriter(_fileName, false, _encoding))
            {
                writer.Write(_textBox.Text);
                writer.Flush();
                _dirty = false;
            }
        }

        /// <summary>
        /// Turns each byte into a character, writing "&lt;null&gt;" for zero bytes.
        /// </summary>
        static void DebugBytes(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    builder.Append("<null>");
                }
                else
                {
                    builder.Append(Convert.ToChar(bytes[i]));
                }
            }
        }

        /// <summary>
        /// Treats the bytes as UTF-16 little-endian when they start with FF FE. Otherwise they
        /// count as UTF-16 only if every even-indexed byte is non-zero and every odd-indexed byte
        /// is zero, as in "ab" stored as 61 00 62 00. Arrays shorter than two bytes are never
        /// Unicode.
        /// </summary>
        static bool IsUnicode(byte[] bytes)
        {
            // check null bytes
            if (bytes == null || bytes.Length == 0 || bytes.Length == 1)
            {
                return false;
            }

            // get byte order mark
            if (bytes[0] == 0xff && bytes[1] == 0xfe)
            {
                return true;
            }

            // check for even null bytes
            for (int i = 0; i < bytes.Length; i += 2)
            {
                if (bytes[i] == 0x00)
                {
                    return false;
                }
            }
            
            // check for odd null bytes
            for (int i = 1; i < bytes.Length; i += 2)
            {
                if (bytes[i] != 0x00)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts the bytes as single-byte text when none of them is zero; an empty array
        /// therefore counts as text.
        /// </summary>
        static bool IsText(byte[] bytes)
        {
            if (bytes == null)
            {
                return false;
            }

            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0x00)
                {
                    return false;
                }
            }

            return true;
        }

        Encoding GetEncoding()
        {
            Encoding encoding;
            using (FileStream fileStream = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
            {
                // Shorter files are refused outright, so even a valid text file under ten bytes
                // cannot be opened.
                if (fileStream.Length < 10)
                {
                    throw new NotSupportedException("File is too small to determine encoding.");
                }

                byte[] buffer = new byte[10];
                fileStream.Read(buffer, 0, 10);

                DebugBytes(buffer);

                if (IsUnicode(buffer))
                {
                    encoding = Encoding.Unicode;
                }
                else if (IsText(buffer))
                {
                    // Encoding.Default is the device's current ANSI code page.
                    encoding = Encoding.Default;
                }
                else
                {
                    throw new NotSupportedException("Only text files are supported.");
                }
            }

            return encoding;
        }

        /// <summary>
        /// Any change to the text, including the one made by loading, marks the content unsaved.
        /// </summary>
        void TextBox_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
        }
    }
}
