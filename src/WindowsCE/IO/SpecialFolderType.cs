/*
 * Lists folders SpecialFolder.GetPath resolves; each value is cast to int and passed to the native
 * lookup.
 */
namespace Zentevo.WindowsCE.IO {
	/// <summary>
	/// The known folder types.
	/// </summary>
	public enum SpecialFolderType {
		Desktop         = 0x00,
		ProgramsMenu    = 0x02,
		Personal        = 0x05,
		Favorites       = 0x06,
		Startup         = 0x07,
		StartMenu       = 0x0B,
		Fonts           = 0x14,
		/// <summary>
		/// Only this value falls back to \Windows when lookup fails.
		/// </summary>
		Windows         = 0x24,
		ProgramFiles    = 0x26
	}
}
