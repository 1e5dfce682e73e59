/*
 * Checks how MiniTextEditor reads and writes files through a text box. Open writes raw bytes to a
 * temp file, builds the editor, and then loads the file with OpenFile. The constructor already
 * inspects the file and may refuse it. Each test gets a fresh text box and file, both released in
 * Dispose.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zentevo.MiniText.Shared;

namespace Zentevo.MiniText.Tests
{
    public class MiniTextEditorTests : IDisposable
    {
        readonly string _fileName = Path.GetTempFileName();
        readonly TextBox _textBox = new TextBox();

        public void Dispose()
        {
            _textBox.Dispose();
            File.Delete(_fileName);
        }

        MiniTextEditor Open(byte[] bytes)
        {
            File.WriteAllBytes(_fileName, bytes);
            MiniTextEditor editor = new MiniTextEditor(_fileName, _textBox);
            editor.OpenFile();
            return editor;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Utf16LittleEndianIsReadAndSavedAsUtf16LittleEndian(bool byteOrderMark)
        {
            // The same text is tried with and without a leading byte order mark, and in both cases
            // the mark must not reach the text box.
            MiniTextEditor editor = Open(Encoding.Unicode.GetBytes((byteOrderMark ? "\ufeff" : "") + "Unicode caf\u00e9 text"));
            Assert.Equal("Unicode caf\u00e9 text", _textBox.Text);

            _textBox.Text += "!";
            editor.SaveFile();
            byte[] saved = File.ReadAllBytes(_fileName);
            // Saving writes FF FE, the UTF-16 little-endian byte order mark, even when the file
            // had none, so the rest is decoded from byte 2.
            Assert.Equal(new byte[] { 0xff, 0xfe }, new[] { saved[0], saved[1] });
            Assert.Equal("Unicode caf\u00e9 text!", Encoding.Unicode.GetString(saved, 2, saved.Length - 2));
        }

        [Fact]
        public void AnsiTextIsRead()
        {
            Open(Encoding.ASCII.GetBytes("Plain ANSI text"));
            Assert.Equal("Plain ANSI text", _textBox.Text);
        }

        [Theory]
        [InlineData(new byte[] { 0x50, 0x4b, 0x03, 0x04, 0x00, 0x00, 0x08, 0x00, 0x41, 0x42, 0x43 })]
        [InlineData(new byte[] { 0x73, 0x68, 0x6f, 0x72, 0x74 })]
        public void BinaryAndTooShortFilesAreRefused(byte[] bytes)
        {
            File.WriteAllBytes(_fileName, bytes);
            // The refusal comes from the constructor itself, before OpenFile is ever called.
            Assert.Throws<NotSupportedException>(() => new MiniTextEditor(_fileName, _textBox));
        }

        [Fact]
        public void OpenFileKeepsUnsavedEdits()
        {
            MiniTextEditor editor = Open(Encoding.ASCII.GetBytes("First version"));
            _textBox.Text = "Unsaved edit";
            File.WriteAllText(_fileName, "Second version");

            // OpenFile will not reload over unsaved edits: it returns false, the text box keeps
            // the edit, and Dirty stays set although the file changed on disk.
            Assert.False(editor.OpenFile());
            Assert.Equal("Unsaved edit", _textBox.Text);
            Assert.True(editor.Dirty);
        }
    }
}
