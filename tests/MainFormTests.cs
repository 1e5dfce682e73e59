/*
 * Exercises MainForm and FormInteraction against a real temporary file: each test writes text to
 * it, opens a form on it, and reaches the text box and menu items by their position. Menu state is
 * read only after a simulated popup, because the tests expect the form to refresh Save and Word
 * wrap when the menu opens.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Xunit;
using Zentevo.MiniText.Shared;
using Zentevo.MiniText.UI;

namespace Zentevo.MiniText.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temp file, which
        /// Dispose deletes.
        /// </summary>
        readonly string _fileName = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_fileName);
        }

        MainForm OpenForm(string text)
        {
            File.WriteAllText(_fileName, text);
            return new MainForm(_fileName);
        }

        /// <summary>
        /// OnPopup is protected, so reflection calls it to raise the menu's Popup event, as opening
        /// the menu would.
        /// </summary>
        static void Popup(MenuItem menuItem)
        {
            typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menuItem, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void StartupFileNameIsTheOneExistingFile()
        {
            File.WriteAllText(_fileName, "Some text");
            Assert.Equal(_fileName, FormInteraction.GetStartupFileName(new[] { _fileName }));
        }

        [Fact]
        public void ShowsTheFileAndSavesTheEditThroughTheMenu()
        {
            using (MainForm form = OpenForm("Hello MiniText\n"))
            {
                TextBox textBox = (TextBox)form.Controls[0];
                MenuItem menu = form.Menu.MenuItems[1];
                MenuItem save = menu.MenuItems[0];
                Assert.Equal("Hello MiniText\n", textBox.Text);

                // An unedited file leaves Save disabled. After an edit and a popup it turns on,
                // and saving writes the text box back to the file and turns it off again.
                Popup(menu);
                Assert.False(save.Enabled);

                textBox.Text += "edited";
                Popup(menu);
                Assert.True(save.Enabled);

                save.PerformClick();
                Assert.Equal("Hello MiniText\nedited", File.ReadAllText(_fileName));
                Popup(menu);
                Assert.False(save.Enabled);
            }
        }

        [Fact]
        public void WordWrapTogglesThroughTheMenu()
        {
            using (MainForm form = OpenForm("Hello MiniText\n"))
            {
                TextBox textBox = (TextBox)form.Controls[0];
                MenuItem menu = form.Menu.MenuItems[1];
                MenuItem wordWrap = menu.MenuItems[1];
                bool initial = textBox.WordWrap;

                wordWrap.PerformClick();
                Popup(menu);
                Assert.Equal(!initial, textBox.WordWrap);
                Assert.Equal(!initial, wordWrap.Checked);

                // The second toggle checks only the text box, since Checked would need another
                // popup to refresh.
                wordWrap.PerformClick();
                Assert.Equal(initial, textBox.WordWrap);
            }
        }

        [Fact]
        public void InputPanelShrinksTheTextBoxWhileEnabled()
        {
            using (MainForm form = OpenForm("Hello MiniText\n"))
            {
                TextBox textBox = (TextBox)form.Controls[0];
                // The input panel is a non-public field, read by reflection so the test can switch
                // it on and off.
                InputPanel inputPanel = (InputPanel)typeof(MainForm)
                    .GetField("InputPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                inputPanel.Enabled = true;
                // Bounds reports a fixed height of 80, so while the panel is enabled the text box
                // is expected at the form's height minus 79. Disabling the panel restores the full
                // height.
                Assert.Equal(form.Height - inputPanel.Bounds.Height + 1, textBox.Height);

                inputPanel.Enabled = false;
                Assert.Equal(form.Height, textBox.Height);
            }
        }
    }
}
