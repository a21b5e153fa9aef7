/*
 * Shows the recently opened files as a list in a welcome-page explorer view, reading them from
 * per-user registry values under a key built from the parent form's version and branch.
 * UpdateExplorerContent reads the values and adds one list item per file that still exists on
 * disk, storing the full path in the item's Tag. A double-click raises SetOpenFile with that path,
 * and the special button deletes the recent values, reloads the list and tells the parent form to
 * clear its own list. Every registry access goes through GetRegistryKey, which returns null when
 * there is no parent form or no key.
 */
using CutilDotNet.Translation;
using CutilDotNet.Util;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Settings
{
    public class UserControlWelcomePageRecentlyUsedFiles : UserControlWelcomePageExplorer
    {
        public event DotNetCallbackEventHandler SetOpenFile;

        public UserControlWelcomePageRecentlyUsedFiles(FormWelcomeScreen parentForm, Boolean useTiles)
            : base(parentForm, useTiles)
        {
            this.controlFlatButtonSpecial.Visible = true;
            this.controlFlatButtonSpecial.Image = DpiScale.ScaledBitmap(parentForm.UseHDPIImages ? cadUIDotNet.Properties.Resources.clean_up48 : cadUIDotNet.Properties.Resources.clean_up, parentForm.SquareIconSize);
        }

        protected override void SetToolTips()
        {
            base.SetToolTips();
            this.controlTip.SetToolTip(controlFlatButtonSpecial, TrtMsg.Get(TrtMsg.Group.CAD, 11661, "Zuletzt geöffnete Dateien bereinigen"));
        }

        /// <summary>
        /// Returns null when there is no parent form or the subkey does not exist, so callers must
        /// check for null; pass true only when values will be deleted.
        /// </summary>
        private RegistryKey GetRegistryKey(bool writable)
        {
            if (this.parentForm == null) return null;          
            // The branch name is lowercased, and "viewer" is mapped to "gbr", so the viewer reads
            // and clears the same subkey as that branch.
            string branche = parentForm.Branche.ToString().ToLower();
            if (branche == "viewer")
                branche = "gbr";
            string keyPath = String.Format("Software\\EVNEDEX\\ELITECAD\\{0}\\{1}", parentForm.EliteVersion, branche);            
            return Registry.CurrentUser.OpenSubKey(keyPath, writable);
        }

        public override void UpdateExplorerContent()
        {
            base.UpdateExplorerContent();

            if (this.parentForm == null) return;

            RegistryKey rkey = GetRegistryKey(false);

            if (rkey == null) return;

            Boolean useUnicode = parentForm.UseUnicodeFileSelect;
            // The Unicode flag decides which value prefix is read; "RecentArg" also matches
            // "RecentArgW" names, but those hold binary data, so "as string" yields null and they
            // are skipped.
            foreach (String keyName in rkey.GetValueNames().Where(s => s.StartsWith(useUnicode ? "RecentArgW" : "RecentArg")).ToList())
            {
                String value = null;
                if (useUnicode)
                {
                    byte[] valueBuff = rkey.GetValue(keyName, RegistryValueKind.Binary) as byte[];
                    try
                    {
                        // The binary value is decoded as UTF-16 and trailing NUL characters are
                        // trimmed. A missing value makes GetString throw, and the empty catch
                        // below absorbs that.
                        value = new UnicodeEncoding().GetString(valueBuff).TrimEnd((Char)0);
                        if (value == null || !File.Exists(value))
                        {
                            // If the Unicode path is unusable, the ANSI value with the same suffix
                            // is used, so "RecentArgW3" falls back to "RecentArg3".
                            value = rkey.GetValue(keyName.Replace("RecentArgW", "RecentArg")) as string;
                        }
                    }
                    catch { }
                }
                else
                {
                    value = rkey.GetValue(keyName) as string;
                }
                // Entries whose file no longer exists are skipped silently, and a failure while
                // building one item skips only that item.
                if (value != null && File.Exists(value))
                {
                    try
                    {
                        String fileName = Path.GetFileName(value);
                        String description = "";
                        int imagekey = parentForm.GetThumbnailFromExtension(value, UseTiles);
                        if (UseTiles)
                        {                            
                            GetThumbnailAndDescriptionFromEliteFile(value, ref imagekey, out description);
                        }

                        ListViewItem listViewItemFile = new ListViewItem(fileName, imagekey);
                        // The tooltip is the full path, followed on a new line by the file
                        // description when one was found.
                        listViewItemFile.ToolTipText = String.IsNullOrEmpty(description) ? value : value + '\n' + description;
                        listViewItemFile.Tag = value;
                        this.explorerListView.Items.Add(listViewItemFile);
                    }
                    catch (Exception) { }
                }
            }
            rkey.Close();
        }

        protected override void ControlListViewCourses_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens without a subscriber, a selected item or a parent form; the item's
            // Tag holds the full path set when the list was filled.
            if (this.SetOpenFile != null && this.explorerListView.SelectedItems.Count > 0 && this.parentForm != null)
            {
                String path = this.explorerListView.SelectedItems[0].Tag.ToString();
                if (File.Exists(path))
                {
                    this.SetOpenFile(sender, new FormWelcomeScreen.OpenFileCallbackArgs(path, this.parentForm.GetEncoding()));
                }
                else
                {
                    // The translated text uses a "%s" placeholder, which is turned into "{0}" for
                    // String.Format.
                    MessageBox.Show(String.Format(TrtMsg.Get(TrtMsg.Group.CAD, 270, "Datei %s nicht gefunden!").Replace("%s", "{0}"), path), 
                                    TrtMsg.Get(TrtMsg.Group.CAD, 3185, "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        protected override void ControlFlatButtonSpecial_Click(object sender, EventArgs e)
        {
            RegistryKey rkey = GetRegistryKey(true);
            if (rkey == null) return;
            try
            {
                // Deletes every value whose name contains "Recent", not only the RecentArg
                // entries; an exception ends the loop early but the key is still closed.
                foreach (String keyName in rkey.GetValueNames())
                {
                    if (keyName.Contains("Recent"))
                    {
                        rkey.DeleteValue(keyName);
                    }
                }
            }
            catch (Exception) { }
            rkey.Close();

            // The list is reloaded from the registry before the parent form is told to clear its
            // own recent-files list.
            this.UpdateExplorerContent();
            if (this.parentForm != null)
                this.parentForm.CallClearRecentlyUsedFiles();
        }
    }
}
