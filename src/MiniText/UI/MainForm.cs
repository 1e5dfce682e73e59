/*
 * Main window and entry point. Main obtains a file name and builds the form, which loads the file
 * into a text box through MiniTextEditor; the form is run only if the editor was created. Menu
 * handlers call the editor to save, and the closing event asks FormInteraction whether unsaved
 * edits may be dropped. The text box is stretched to the form on each resize and shortened while
 * the soft input panel is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevo.MiniText.Shared;
using Microsoft.WindowsCE.Forms;

namespace Zentevo.MiniText.UI
{
    public class MainForm : Form
    {
        readonly MiniTextEditor _miniTextEditor;
        /// <summary>
        /// Set only after InitializeComponent returns, so DoResize does nothing until the controls
        /// exist and are configured.
        /// </summary>
        readonly bool _initialized;

        InputPanel InputPanel;
        TextBox MainTextBox;
        MainMenu MainMenu;
        MenuItem RightSoftkeyMenuItem;
        MenuItem SaveMenuItem;
        MenuItem AboutMenuItem;
        MenuItem LeftSoftkeyMenuItem;
        MenuItem WordWrapMenuItem;

        public MainForm(string fileName)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets the "MiniText" caption that the window
            // search matches.
            FormInteraction.BringMiniTextToFront();

            _initialized = true;
            Resize += MainForm_Resize;
            InputPanel.EnabledChanged += InputPanel_EnabledChanged;

            try
            {
                DoResize();
                // If encoding detection throws here, the field stays null, and Main uses that to
                // skip running the form.
                _miniTextEditor = new MiniTextEditor(fileName, MainTextBox);
                _miniTextEditor.OpenFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Application.Exit();
            }
        }

        static void Main(string[] args)
        {
            string startupFile = FormInteraction.GetStartupFileName(args);
            if (startupFile != null)
            {
                // The form is not created when no usable file was chosen, and not run when the file
                // could not be opened; the application then exits.
                MainForm mainForm = new MainForm(startupFile);
                if (mainForm._miniTextEditor != null)
                {
                    Application.Run(mainForm);
                }
            }
        }

        void InitializeComponent()
        {
            MainMenu = new MainMenu();
            LeftSoftkeyMenuItem = new MenuItem();
            RightSoftkeyMenuItem = new MenuItem();
            SaveMenuItem = new MenuItem();
            WordWrapMenuItem = new MenuItem();
            AboutMenuItem = new MenuItem();
            MainTextBox = new TextBox();
            InputPanel = new InputPanel();
            
            // MainMenu
            MainMenu.MenuItems.Add(LeftSoftkeyMenuItem);

            MainMenu.MenuItems.Add(RightSoftkeyMenuItem);

            // LeftSoftkeyMenuItem
            LeftSoftkeyMenuItem.Text = "&Close";
            LeftSoftkeyMenuItem.Click += LeftSoftkeyMenuItem_Click;

            // RightSoftkeyMenuItem
            RightSoftkeyMenuItem.MenuItems.Add(SaveMenuItem);
            RightSoftkeyMenuItem.MenuItems.Add(WordWrapMenuItem);
            RightSoftkeyMenuItem.MenuItems.Add(AboutMenuItem);
            RightSoftkeyMenuItem.Text = "Menu";
            RightSoftkeyMenuItem.Popup += RightSoftkeyMenuItem_Popup;

            // SaveMenuItem
            SaveMenuItem.Text = "&Save file";
            SaveMenuItem.Click += SaveMenuItem_Click;

            // WordWrapMenuItem
            WordWrapMenuItem.Text = "Word wrap";
            WordWrapMenuItem.Click += WordWrapMenuItem_Click;

            // AboutMenuItem
            AboutMenuItem.Text = "&About";
            AboutMenuItem.Click += AboutMenuItem_Click;

            // MainTextBox
            MainTextBox.AcceptsReturn = true;
            MainTextBox.AcceptsTab = true;
            MainTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular);
            MainTextBox.MaxLength = 0;
            MainTextBox.Multiline = true;
            MainTextBox.ScrollBars = ScrollBars.Both;
            MainTextBox.Size = new System.Drawing.Size(240, 264);
            MainTextBox.Text = String.Empty;

            // MainForm
            Controls.Add(MainTextBox);
            Menu = MainMenu;
            Text = "MiniText";
            Closing += MainForm_Closing;
        }

        void DoResize()
        {
            if (!_initialized)
            {
                return;
            }

            // The text box covers the form's full width and height.
            MainTextBox.Left = 0;
            MainTextBox.Top = 0;
            MainTextBox.Width = Width;
            MainTextBox.Height = Height;
        }

        void LeftSoftkeyMenuItem_Click(object sender, EventArgs e)
        {
            // MainForm_Closing asks about unsaved changes.
            Close();
        }

        void SaveMenuItem_Click(object sender, EventArgs e)
        {
            _miniTextEditor.SaveFile();
        }

        void AboutMenuItem_Click(object sender, EventArgs e)
        {
            string message = 
                string.Format(
                "MiniText {0}\n\n" +
                "Copyright (c) 2009-2012\n" +
                "Jane Example\n\n" +
                "mailto:info@minitext.example\n" +
                "http://www.minitext.example", AssemblyUtility.GetVersion());

            FormInteraction.InfoMessageBox(message);
        }

        void MainForm_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the event keeps the form open when the user answers No to discarding
            // unsaved edits.
            if (!FormInteraction.CanClose(_miniTextEditor))
            {
                e.Cancel = true;
            }
        }

        void RightSoftkeyMenuItem_Popup(object sender, EventArgs e)
        {
            // Save is offered only while there are unsaved edits.
            SaveMenuItem.Enabled = _miniTextEditor.Dirty;
            WordWrapMenuItem.Checked = MainTextBox.WordWrap;
        }

        void InputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (InputPanel.Enabled)
            {
                // Shortens the text box by the panel's height so the bottom lines are not hidden
                // beneath it; with a form height of 268 and a panel of 80, the box becomes 189.
                MainTextBox.Height = Height - InputPanel.Bounds.Height + 1;
            }
            else
            {
                MainTextBox.Height = Height;
            }
        }

        void MainForm_Resize(object sender, EventArgs e)
        {
            DoResize();
        }

        void WordWrapMenuItem_Click(object sender, EventArgs e)
        {
            MainTextBox.WordWrap = !MainTextBox.WordWrap;
        }
    }
}
