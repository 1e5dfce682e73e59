/*
 * Checks that SpecialFolder.GetPath falls back to \Windows for the Windows folder and to the root
 * for Desktop.
 */
using Xunit;
using Zentevo.WindowsCE.IO;

namespace Zentevo.MiniText.Tests
{
    public class SpecialFolderTests
    {
        [Fact]
        public void UnresolvedFoldersFallBackToWindowsOrRoot()
        {
            Assert.Equal(@"\Windows", SpecialFolder.GetPath(SpecialFolderType.Windows));
            Assert.Equal(@"\", SpecialFolder.GetPath(SpecialFolderType.Desktop));
        }
    }
}
