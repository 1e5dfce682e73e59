using System;
using System.Text;
using Zentevo.WindowsCE.Runtime;

namespace Zentevo.WindowsCE.IO {
	/// <summary>
	/// Returns the real path of a special folder.
	/// </summary>
	/// <remarks>
	/// If the path cannot be resolved, the Windows folder falls back to
	/// \Windows and every other folder falls back to the root folder.
	/// </remarks>
	public sealed class SpecialFolder
	{
		#region Constructor

		/// <summary>
		/// Private so the class is used only through its static method.
		/// </summary>
		private SpecialFolder() 
		{}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the real path of a known special folder.
		/// </summary>
		/// <param name="folderType">A known folder.</param>
		/// <returns>The real path.</returns>
		public static string GetPath(SpecialFolderType folderType) 
		{
			StringBuilder path = new StringBuilder(255);
			// The enum value goes to the native call unchanged as the folder id; the buffer holds
			// up to 255 characters.
			int retVal = NativeMethods.ShellGetSpecialFolderPath(IntPtr.Zero,
					path, (int) folderType, 0);
			// A zero return means the path was not resolved.
			if(Convert.ToBoolean(retVal) != true) {
				if(folderType == SpecialFolderType.Windows) {
					return @"\Windows";
				} else {
					return @"\";
				}
			} else {
				return path.ToString ();
			}
		}

		#endregion
	}
}
