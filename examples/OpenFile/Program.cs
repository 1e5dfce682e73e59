using System;
using System.Windows.Forms;
using Zentevo.WindowsMobile.Forms;

/// <summary>
/// Shows the Smartphone open-file dialog, with the filter given as the first argument if any,
/// and prints the chosen path; prints nothing on Cancel.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // The dialog reads its filter when it loads: an invalid one is reported here.
        Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Console.Error.WriteLine(e.Exception.Message);
            Environment.Exit(1);
        };

        SmpOpenFileForm dialog = new SmpOpenFileForm();
        if (args.Length > 0)
        {
            dialog.Filter = args[0];
        }

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            Console.WriteLine(dialog.FileName);
        }
    }
}
