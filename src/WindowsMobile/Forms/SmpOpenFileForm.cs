using System;
using System.Resources;
using System.Windows.Forms;
using Zentevo.WindowsCE.IO;
using System.IO;

namespace Zentevo.WindowsMobile.Forms {
	/// <summary>
	/// An open file dialog form for Smartphone.
	/// </summary>
	public class SmpOpenFileForm : System.Windows.Forms.Form {
		#region Fields

		/// <summary>
		/// Resolved at construction. FillDirectoriesComboBox replaces it with the root if the
		/// folder does not exist.
		/// </summary>
		string _initialDirectory =
			SpecialFolder.GetPath(SpecialFolderType.Personal);
		int _filterIndex = 1;
		string _filterText;
		string _fileName;

		#region Form Controls

		int _firstItemClickCount;
		int _lastItemClickCount;
		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.MenuItem OkMenuItem;
		private System.Windows.Forms.MenuItem CancelMenuItem;
		private System.Windows.Forms.ComboBox FolderComboBox;
		private System.Windows.Forms.ComboBox TypeComboBox;
		private System.Windows.Forms.ListView FilesListView;
		private System.Windows.Forms.ColumnHeader FileNameColumnHeader;

		#endregion

		#endregion

		#region Ctors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Zentevo.WindowsMobile.Forms.SmpOpenFileForm"/> class.
		/// </summary>
		public SmpOpenFileForm() {
			InitializeComponent();

			ResourceManager ResMgr = new ResourceManager(typeof(SmpOpenFileForm));
			// This resource default is kept unless Filter is set, which must happen before the
			// form loads.
			this._filterText = ResMgr.GetString("FilterText");

			this.FolderComboBox.Width = this.Width;
			this.TypeComboBox.Width = this.Width;
			this.FilesListView.Width = this.Width;
			// Net effect: the list's new height is the form's Height minus the list's Top, so the
			// list reaches the bottom edge.
			this.FilesListView.Height +=
				this.Height - this.FilesListView.Height -
				this.FilesListView.Top;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the initial directory displayed by the file dialog
		/// box.
		/// </summary>
		/// <value>The initial directory displayed by the file dialog box.</value>
		public string InitialDirectory {
			get {
				return this._initialDirectory;
			}
			set {
				this._initialDirectory = value;
			}
		}

		/// <summary>
		/// Gets or sets the current file name filter string, which determines the
		/// choices that appear in the "Files of type" box in the dialog box.
		/// </summary>
		/// <value>
		/// The file filter string.
		/// </value>
		public string Filter {
			get {
				return this._filterText;
			}
			set {
				this._filterText = value;
			}
		}

		/// <summary>
		/// Gets or sets the one-based index of the filter selected in the
		/// file dialog box.
		/// </summary>
		public int FilterIndex {
			get {
				return this._filterIndex;
			}
			set {
				this._filterIndex = value;
			}
		}

		/// <summary>
		/// Gets the file name selected.
		/// </summary>
		/// <value>The file name selected.</value>
		public string FileName {
			get {
				return this._fileName;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Called after the <see cref="Zentevo.WindowsMobile.Forms.SmpOpenFileForm"/>
		/// is created for the first time.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// fill controls
			this.FillDirectoriesComboBox();
			// The type box must be filled before the file list, because GetCurrentFilter reads its
			// SelectedIndex. At -1 that index would be -1 and throw.
			this.FillTypeComboBox();
			this.FillFilesListView();

			// attach event handlers
			this.FolderComboBox.SelectedValueChanged +=
				new EventHandler(this.FolderComboBox_SelectedValueChanged);
			// Handlers are attached only after filling, so setting SelectedIndex while filling
			// does not reload the list each time.
			this.TypeComboBox.SelectedValueChanged +=
				new EventHandler(this.TypeComboBox_SelectedValueChanged);
			this.FilesListView.KeyUp +=
				new KeyEventHandler(this.FilesListView_KeyUp);

			// select the file list view
			this.FilesListView.Focus();
		}

		/// <summary>
		/// Called when the <see cref="FolderComboBox"/> value is changed.
		/// </summary>
		/// <seealso cref="FolderComboBox"/>
		private void FolderComboBox_SelectedValueChanged(object sender,
			EventArgs e) {
			this.FillFilesListView();
		}

		/// <summary>
		/// Called when the <see cref="TypeComboBox"/> value is changed.
		/// </summary>
		/// <seealso cref="TypeComboBox"/>
		private void TypeComboBox_SelectedValueChanged(object sender,
			EventArgs e) {
			this.FillFilesListView();
		}

		/// <summary>
		/// Called when the <see cref="OkMenuItem"/> is clicked.
		/// </summary>
		/// <seealso cref="OkMenuItem"/>
		private void OkMenuItem_Click(object sender, System.EventArgs e) {
			string selectedFile = this.GetCurrentFile();
			// With no single selected file the dialog stays open and FileName stays null.
			if(selectedFile != null) {
				this._fileName = Path.Combine(this.GetCurrentDirectory (),
					selectedFile);
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Called when the <see cref="CancelMenuItem"/> is clicked.
		/// </summary>
		/// <seealso cref="CancelMenuItem"/>
		private void CancelMenuItem_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Called when a key is released from <see cref="FilesListView"/>.
		/// </summary>
		/// <seealso cref="FilesListView"/>
		private void FilesListView_KeyUp(object sender,
			System.Windows.Forms.KeyEventArgs e) {
			// An empty list has no focused item, so any key moves focus to the folder box.
			if(this.FilesListView.FocusedItem == null) {
				this.FolderComboBox.Focus();
				return;
			}

			if(e.KeyCode == System.Windows.Forms.Keys.Left) {
				this.FolderComboBox.Focus();
				return;
			}

			if(e.KeyCode == System.Windows.Forms.Keys.Right) {
				this.TypeComboBox.Focus();
				return;
			}

			if(e.KeyCode == System.Windows.Forms.Keys.Up &&
				this.FilesListView.FocusedItem.Index == 0) {
				// Two Up presses on the first item are needed before focus jumps to the type box.
				// The count resets when it jumps.
				if(++this._firstItemClickCount == 2) {
					this._firstItemClickCount = 0;
					this.TypeComboBox.Focus();
				}
			} else if(e.KeyCode == System.Windows.Forms.Keys.Down &&
				this.FilesListView.FocusedItem.Index == FilesListView.Items.Count - 1) {
				// Two Down presses on the last item are needed before focus jumps to the folder
				// box.
				if(++this._lastItemClickCount == 2) {
					this._lastItemClickCount = 0;
					this.FolderComboBox.Focus();
				}
			}
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			ResourceManager resources = new ResourceManager(typeof(SmpOpenFileForm));
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.OkMenuItem = new System.Windows.Forms.MenuItem();
			this.CancelMenuItem = new System.Windows.Forms.MenuItem();
			this.FolderComboBox = new System.Windows.Forms.ComboBox();
			this.TypeComboBox = new System.Windows.Forms.ComboBox();
			this.FilesListView = new System.Windows.Forms.ListView();
			this.FileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.Add(this.OkMenuItem);
			this.MainMenu.MenuItems.Add(this.CancelMenuItem);
			// 
			// OkMenuItem
			// 
			this.OkMenuItem.Text = resources.GetString("OkMenuItem.Text");
			this.OkMenuItem.Click += new System.EventHandler(this.OkMenuItem_Click);
			// 
			// CancelMenuItem
			// 
			this.CancelMenuItem.Text = resources.GetString("CancelMenuItem.Text");
			this.CancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);
			// 
			// FolderComboBox
			// 
			this.FolderComboBox.Location = new System.Drawing.Point(1, 1);
			this.FolderComboBox.Size = new System.Drawing.Size(174, 21);
			// 
			// TypeComboBox
			// 
			this.TypeComboBox.Location = new System.Drawing.Point(1, 28);
			this.TypeComboBox.Size = new System.Drawing.Size(174, 21);
			// 
			// FilesListView
			// 
			this.FilesListView.Columns.Add(this.FileNameColumnHeader);
			this.FilesListView.Location = new System.Drawing.Point(0, 55);
			this.FilesListView.Size = new System.Drawing.Size(176, 128);
			this.FilesListView.View = System.Windows.Forms.View.Details;
			// 
			// FileNameColumnHeader
			// 
			this.FileNameColumnHeader.Text = resources.GetString("FileNameColumnHeader.Text");
			this.FileNameColumnHeader.Width = 160;
			// 
			// SmpOpenFileForm
			// 
			this.ClientSize = new System.Drawing.Size(634, 441);
			this.Controls.Add(this.FolderComboBox);
			this.Controls.Add(this.TypeComboBox);
			this.Controls.Add(this.FilesListView);
			this.Menu = this.MainMenu;
			this.Text = resources.GetString("$this.Text");

		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Fills the <see cref="FolderComboBox"/> control with the
		/// specified directory.
		/// </summary>
		/// <seealso cref="InitialDirectory"/>
		private void FillDirectoriesComboBox() {
			// if no directory exists, use the root directory
			if(!Directory.Exists(this.InitialDirectory)) {
				this._initialDirectory = @"\";
			}

			// get the initial directory subdirectories and sort them
			string [] directories;
			directories = Directory.GetDirectories(this.InitialDirectory);
			Array.Sort(directories);

			// fill the controls
			foreach(string directory in directories) {
				// Strips the parent prefix and any backslash. For example, "\My Documents\Notes"
				// under "\My Documents" gives "Notes", and "\Notes" under "\" gives "Notes".
				string itemPath = directory.Substring(this.InitialDirectory.Length).
					Replace(@"\", String.Empty);
				FolderComboBox.Items.Add(itemPath);
			}

			if(FolderComboBox.Items.Count > 0) {
				this.FolderComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Fills the <see cref="TypeComboBox"/> control with the
		/// <see cref="Filter"/> property.
		/// </summary>
		private void FillTypeComboBox() {
			// split filter by alterning pairs
			string [] filterTypes = this._filterText.Split('|');
			// Entries alternate name and pattern, so an odd count means a name without a pattern.
			if(filterTypes.Length%2 != 0) {
				throw new ArgumentException("Invalid Filter: "+this._filterText);
			}

			// fill filter combo box
			for(int i = 0; i < filterTypes.Length; i +=2) {
				// Only even entries (names) are shown, so combo index i maps to pattern entry
				// 2i+1.
				this.TypeComboBox.Items.Add(filterTypes[i]);
			}

			// select current filter
			this.TypeComboBox.SelectedIndex = this._filterIndex - 1;
		}

		/// <summary>
		/// Fills the <see cref="FilesListView"/> control with the current
		/// directory and file filter.
		/// </summary>
		/// <seealso cref="TypeComboBox"/>
		/// <seealso cref="FolderComboBox"/>
		private void FillFilesListView() {
			// Clearing first makes each folder or type change replace the list rather than append
			// to it.
			this.FilesListView.Items.Clear();

			// get directory files and sort them
			string [] files = Directory.GetFiles(this.GetCurrentDirectory(),
				this.GetCurrentFilter());
			Array.Sort(files);

			// add the file name to the view
			foreach(string file in files) {
				FileInfo fileInfo = new FileInfo(file);
				this.FilesListView.Items.Add(new System.Windows.Forms.
					ListViewItem(fileInfo.Name));
			}
		}

		/// <summary>
		/// Gets the current directory.
		/// </summary>
		/// <returns>The current directory.</returns>
		/// <seealso cref="InitialDirectory"/>
		/// <seealso cref="FolderComboBox"/>
		private string GetCurrentDirectory() {
			if(this.FolderComboBox.SelectedItem == null) {
				// With no subfolders listed, files come from the starting folder itself.
				return this._initialDirectory;
			} else {
				return Path.Combine(this._initialDirectory,
					this.FolderComboBox.SelectedItem.ToString());
			}
		}

		/// <summary>
		/// Gets the current filter.
		/// </summary>
		/// <returns>The current filter.</returns>
		/// <seealso cref="TypeComboBox"/>
		/// <seealso cref="Filter"/>
		private string GetCurrentFilter() {
			// For "Text|*.txt|All|*.*" and index 1, this gives entry 3, "*.*".
			return this._filterText.Split('|')
				[2 * this.TypeComboBox.SelectedIndex + 1];
		}

		/// <summary>
		/// Gets the current file.
		/// </summary>
		/// <returns>The current file.</returns>
		/// <seealso cref="FilesListView"/>
		private string GetCurrentFile() {
			// Anything other than exactly one selected item counts as no selection.
			int selectedItem = this.FilesListView.SelectedIndices.Count == 1 ?
				this.FilesListView.SelectedIndices[0] : -1;
			if(selectedItem == -1) {
				return null;
			}
			return this.FilesListView.Items[selectedItem].Text;
		}
		#endregion
	}
}
