using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace cadUIDotNet.Dialogs.Go
{
    /// <summary>
    /// The program's file and folder choosers. Each starts at the path it is handed (its folder for
    /// a file), or at the last choice remembered under the same key when that folder does not
    /// exist. It returns 0 when the user chose one, and the path then holds it, written with
    /// backslashes as the program's paths are; 1 when the user cancelled. Whether what was chosen
    /// exists is left to the caller.
    /// </summary>
    public static class GoDialog
    {
        private static readonly Dictionary<string, string> lastChoices = new Dictionary<string, string>();

        /// <summary>
        /// With remember the choice is kept under key.
        /// </summary>
        public static int FsGoFileSelect(string title, bool remember, ref string path, string key)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.CheckFileExists = false;
                dialog.InitialDirectory = StartFolder(path, key);
                if (File.Exists(path))
                    dialog.FileName = System.IO.Path.GetFileName(ToNative(path));

                if (dialog.ShowDialog() != DialogResult.OK)
                    return 1;

                path = Chosen(dialog.FileName, remember, key);
                return 0;
            }
        }

        /// <summary>
        /// With remember the choice is kept under key.
        /// </summary>
        public static int FsGoDirSelect(string title, bool remember, ref string path, string key)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = title;
                dialog.SelectedPath = StartFolder(path, key);

                if (dialog.ShowDialog() != DialogResult.OK)
                    return 1;

                path = Chosen(dialog.SelectedPath, remember, key);
                return 0;
            }
        }

        private static string StartFolder(string path, string key)
        {
            string last;

            if (!string.IsNullOrEmpty(path))
            {
                string native = ToNative(path);
                if (Directory.Exists(native))
                    return native;
                if (Directory.Exists(System.IO.Path.GetDirectoryName(native)))
                    return System.IO.Path.GetDirectoryName(native);
            }

            return lastChoices.TryGetValue(key, out last) ? last : "";
        }

        private static string Chosen(string chosen, bool remember, string key)
        {
            if (remember)
                lastChoices[key] = Directory.Exists(chosen) ? chosen : System.IO.Path.GetDirectoryName(chosen);
            return chosen.Replace(System.IO.Path.DirectorySeparatorChar, '\\');
        }

        private static string ToNative(string path)
        {
            string native = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return native.Length > 1 ? native.TrimEnd(System.IO.Path.DirectorySeparatorChar) : native;
        }
    }
}
