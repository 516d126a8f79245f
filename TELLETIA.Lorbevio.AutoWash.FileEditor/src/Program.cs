/*
 * Starts the editor and picks its window from the command line. "-open" followed by a path opens a
 * wash program or a settings file, depending on the file extension. Running with no such arguments
 * opens an empty program editor.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Form activeForm = null;
            // Element 0 is the executable path, so the switch is element 1 and the file path is
            // element 2.
            string[] args = Environment.GetCommandLineArgs();

            // With fewer than three elements, for example the switch with no path, the else branch
            // runs and opens a blank program editor.
            if (args.Length >= 3)
            {
                string path = args[2];
                if (args[1] == "-open")
                {
                    // If the sent file exists attempt to load it
                    if(File.Exists(path))
                    {
                        // The extension match ignores case, so ".WCF" opens as well.
                        string extension = Path.GetExtension(path).ToLowerInvariant();
                        if(extension == ".wcf")
                        {
                            AutoWashProgramEditorForm editor = new AutoWashProgramEditorForm();
                            editor.OpenWashProgram(path);
                            activeForm = editor;
                        }
                        else if(extension == ".dat")
                        {
                            AutoWashSettingsEditorForm editor = new AutoWashSettingsEditorForm();
                            editor.OpenSettings(path);
                            activeForm = editor;
                        }
                    }
                }

            }
            else
            {
                activeForm = new AutoWashProgramEditorForm();
            }

            // With three or more arguments but a different switch, a missing file or another
            // extension, no form is created and the application exits without showing a window.
            if(activeForm != null)
            {
                Application.Run(activeForm);
            }
        }
    }
}
