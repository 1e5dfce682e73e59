/*
 * Drives SmpOpenFileForm on a throwaway folder tree under the temp path. The constructor builds a
 * Notes folder with two .txt files and one .log file, and Dispose removes the whole tree. One test
 * checks the folder list, filtering, selection and result. The other checks that a malformed
 * filter surfaces when the form is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zentevo.WindowsMobile.Forms;

namespace Zentevo.MiniText.Tests
{
    public class SmpOpenFileFormTests : IDisposable
    {
        readonly string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SmpOpenFileFormTests()
        {
            Directory.CreateDirectory(Path.Combine(_directory, "Notes"));
            File.WriteAllText(Path.Combine(_directory, "Notes/b.txt"), "b");
            File.WriteAllText(Path.Combine(_directory, "Notes/a.txt"), "a");
            File.WriteAllText(Path.Combine(_directory, "Notes/c.log"), "c");
        }

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void ListsTheFolderAndMatchingFilesAndOpensTheSelectedOne()
        {
            using (SmpOpenFileForm form = new SmpOpenFileForm())
            {
                form.InitialDirectory = _directory + "/";
                form.Filter = "Text|*.txt|All|*.*";
                form.Show();

                ComboBox folders = (ComboBox)form.Controls[0];
                ListView files = (ListView)form.Controls[2];
                Assert.Equal(new object[] { "Notes" }, folders.Items.Cast<object>().ToArray());
                // Only the first filter, *.txt, applies, so c.log is hidden. The files are
                // expected in name order, although b.txt was written first.
                Assert.Equal(new[] { "a.txt", "b.txt" }, files.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray());

                files.Items[1].Selected = true;
                form.Menu.MenuItems[0].PerformClick();
                // Clicking the first menu item with the second row selected returns that file's
                // full path and sets DialogResult to OK.
                Assert.Equal(Path.Combine(_directory + "/Notes", "b.txt"), form.FileName);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void OddFilterIsRefused()
        {
            Exception refused = null;
            ThreadExceptionEventHandler handler = delegate(object sender, ThreadExceptionEventArgs e) { refused = e.Exception; };
            using (SmpOpenFileForm form = new SmpOpenFileForm())
            {
                form.Filter = "Text|*.txt|All";
                // Setting the filter does not throw. The odd number of parts is rejected only when
                // Show loads the form, which reports it through Application.ThreadException, so
                // the handler is attached just around Show.
                Application.ThreadException += handler;
                form.Show();
                Application.ThreadException -= handler;
            }
            Assert.IsType<ArgumentException>(refused);
        }
    }
}
