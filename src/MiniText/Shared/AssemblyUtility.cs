/*
 * Returns the version number of whichever assembly calls GetVersion, taken from that assembly's
 * full display name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Zentevo.MiniText.Shared
{
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "System.Object implements ComVisible")]
    public class AssemblyUtility
    {
        public static string GetVersion()
        {
            string fullName = Assembly.GetCallingAssembly().FullName;
            string[] values = fullName.Split(',');
            // A full name has the form "Name, Version=x.y.z.w, Culture=..., PublicKeyToken=...";
            // the second comma piece " Version=x.y.z.w" loses its prefix and spaces, leaving
            // "x.y.z.w".
            return values[1].Replace("Version=", string.Empty).Trim();
        }
    }
}
