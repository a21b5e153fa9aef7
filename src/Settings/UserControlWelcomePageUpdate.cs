/*
 * Checks a remote update server for a newer program version and downloads the installer into the
 * parent form's temp folder. The update button calls the instance IsUpdateAvailable, which calls
 * the static overload: it builds a version string from the install's status file, posts it to the
 * server and reads the result from the "page" and "file" response headers. Versions marked "trunk"
 * skip the server, and versions marked "test" are checked through DevUpdateManager. A found update
 * stores downloadLink and enables the download button, which starts an asynchronous download
 * through the same webClient. Progress and completion handlers run their UI work through Invoke,
 * update DownloadStatus and finally offer to install by ending the CAD session.
 */
using CutilDotNet.Translation;
using CutilDotNet.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Settings
{
    public class UserControlWelcomePageUpdate : UserControlBase
    {
        private FormWelcomeScreen parentForm;
        /// <summary>
        /// Set only by IsUpdateAvailable when an update is found, and used by the download button
        /// as the source address.
        /// </summary>
        private Uri downloadLink;
        private ControlWebClient webClient;
        /// <summary>
        /// Full path of the downloaded installer, built when the download starts; GetUpdateExePath
        /// returns it.
        /// </summary>
        private string downloadTempFile;

        /// <summary>
        /// Status codes written to the out parameter of the static IsUpdateAvailable; -1 means the
        /// version could not be read or the server reply lacked usable headers.
        /// </summary>
        public const int cStatusUnknown = -1;
        public const int cStatusTrunk = 0;
        public const int cStatusFound = 1;
        public const int cStatusError = 2;
        public const int cStatusNotFound = 3;
        public const int cStatusDevEdition = 4;

        private System.ComponentModel.IContainer components;
        private ControlWebBrowser browserUpdatePage;
        private ControlPanel controlPanelButtons;
        private ControlFlatButton controlFlatButtonUpdate;
        private ControlFlatButton controlFlatButtonDownload;
        private ProgressBar downloadProgressBar;

        /// <summary>
        /// NotActive until a download starts, Active while it runs, then FinishedFail on error or
        /// FinishedSuccess when the client reports success.
        /// </summary>
        public eDownloadStatus DownloadStatus { get; private set; }
        // ###########################################################################################################

        public UserControlWelcomePageUpdate(FormWelcomeScreen parentForm)
        {
            this.parentForm = parentForm;
            InitializeComponent();

            this.controlFlatButtonDownload.Enabled = false;
            this.downloadProgressBar.Visible = false;
            this.downloadProgressBar.Maximum = 100;
            DownloadStatus = eDownloadStatus.NotActive;

            // Starts with a blank page until a check has been run.
            browserUpdatePage.DisplayHtml = GetEmptyPage();

            webClient = new ControlWebClient();
            // The handlers only forward their arguments, through Invoke, to methods that touch the
            // controls.
            webClient.DownloadProgressChanged += WebClientDownloadProgressChanged;
            webClient.DownloadFileCompleted += WebClientDownloadCompleted;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        # region Events
        private void updateButton_Click(object sender, EventArgs e)
        {
            // The shared client is busy during a download, so a check is not started then.
            if (!webClient.IsBusy)
            {
                IsUpdateAvailable();
            }
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            if (!webClient.IsBusy && downloadLink != null && !downloadLink.IsWellFormedOriginalString())
            {
                // The file name is everything from the link's last '/' onward, including the
                // slash, so a link ending in "/setup.exe" becomes TempPath + "/setup.exe"; any
                // "&file=" text is then removed.
                this.downloadTempFile = this.parentForm.TempPath + this.downloadLink.ToString().Substring(this.downloadLink.ToString().LastIndexOf('/'));
                this.downloadTempFile = this.downloadTempFile.Replace("&file=", "");
                DownloadStatus = eDownloadStatus.Active;
                webClient.DownloadFileAsync(this.downloadLink, this.downloadTempFile);
            }
        }

        /// <param name="status">  0: Entwicklungsversion
        ///                        1: Update gefunden
        ///                        2: Fehler bei Abfrage
        ///                        3: Keine Updates gefunden
        ///                        4: DeltaBuild-Entwicklungsversion </param>
        public static bool IsUpdateAvailable(string usr, string version, string branche, string language, string updateServerURL, out int status, out Uri infoPage, out Uri download, ControlWebClient client)
        {
            // The out values are set first so every early return leaves them defined; an
            // unreadable status file returns false with status -1.
            status = cStatusUnknown;
            infoPage = null;
            download = null;
            string eliteVersion = GetCurrentEliteVersion(usr, version, branche);
            if (eliteVersion == null) return false;
            // The checks ignore case, so "Trunk" or "TEST" in the version string also skip the
            // server query.
            if (eliteVersion.ToLower().Contains("trunk"))
            {
                status = cStatusTrunk;
                return false;
            }
            else if (eliteVersion.ToLower().Contains("test"))
            {
                status = cStatusDevEdition;
                return false;
            }
            // A null client is replaced with a new one; the instance method passes its shared
            // webClient.
            if (client == null)
            {
                client = new ControlWebClient();
            }

            System.Collections.Specialized.NameValueCollection reqParams = new System.Collections.Specialized.NameValueCollection();
            // The values are posted as form fields; "os" is added only when the OS string is not
            // empty.
            reqParams.Add("version", eliteVersion);
            reqParams.Add("language", language);
            reqParams.Add("branche", branche);
            string os = Environment.OSVersion.ToString();
            if (!string.IsNullOrEmpty(os))
            {
                reqParams.Add("os", os);
            }

            try
            {
                // Exceptions are ignored here; the outcome is judged only from the client's
                // StatusCode below.
                client.UploadValues(updateServerURL, reqParams);
            }
            catch (Exception) { }

            switch (client.StatusCode)
            {
                // A 200 reply counts as found only when both headers parse as absolute URIs;
                // otherwise status stays -1 and false is returned.
                case HttpStatusCode.OK:
                    if (client.ResponseHeaders != null)
                    {
                        infoPage = ControlWebClient.MakeUri(client.ResponseHeaders["page"], UriKind.Absolute);
                        download = ControlWebClient.MakeUri(client.ResponseHeaders["file"], UriKind.Absolute);
                        if (infoPage != null && download != null)
                        {
                            status = cStatusFound;
                            return true;
                        }
                    }
                    break;
                case HttpStatusCode.NotFound:
                    status = cStatusNotFound;
                    break;
                // Any status other than 200 or 404 is reported as an error.
                default:
                    status = cStatusError;
                    break;
            }
            return false;
        }

        public bool IsDevUpdateAvailable(out Uri download, out string info)
        {
            download = null;
            info = null;

            // An unreadable version gives a translated "unknown version" message in info and no
            // download.
            string curVersion = GetCurrentEliteVersion(this.parentForm.InstallPathU, this.parentForm.EliteVersion, this.parentForm.Branche.ToString());
            if (curVersion == null)
            {
                info = parentForm.TextToHtml(TrtMsg.Get(TrtMsg.Group.CAD, 11504, "Unbekannte Version"), HorizontalAlignment.Left);
                return false;
            }

            DevUpdateManager devUpdateManager = new DevUpdateManager(this.parentForm.EliteVersion, this.parentForm.Branche.ToString());
            // The manager returns the newer version or null and fills info with the text to
            // display in both cases.
            EliteVersion update = devUpdateManager.IsUpdateAvailable(curVersion, out info);

            if (update != null)
            {  
                download = ControlWebClient.MakeUri(update.ExeFile, UriKind.Absolute);
                return true;
            }
            return false;
        }

        public bool IsUpdateAvailable()
        {
            if (this.parentForm == null)
                return false;

            int status = cStatusUnknown;

            // UseTestPage switches between the test and the live update server address from the
            // resources.
            String updateServerURL = this.parentForm.UseTestPage ? cadUIDotNet.Properties.Resources.URL_updateServerTest : cadUIDotNet.Properties.Resources.URL_updateServer;
            bool updateFound = IsUpdateAvailable(this.parentForm.InstallPathU, this.parentForm.EliteVersion, this.parentForm.Branche.ToString(),
                                                 this.parentForm.Language, updateServerURL, out status, out Uri infoPage, out Uri download, this.webClient);

            switch (status)
            {
                case cStatusTrunk:
                    string trunkString = TrtMsg.Get(TrtMsg.Group.CAD, 11672, "Internetupdate in Entwicklungsversion nicht möglich");
                    browserUpdatePage.DisplayHtml = parentForm.TextToHtml(trunkString, HorizontalAlignment.Left);
                    break;
                case cStatusDevEdition:
                    // For development editions the result of the server check is replaced by the
                    // DevUpdateManager check, and its info text is always shown.
                    updateFound = IsDevUpdateAvailable(out Uri downloadLink, out string info);
                    if (updateFound)
                    {
                        this.downloadLink = downloadLink;
                        controlFlatButtonDownload.Enabled = true;
                    }
                    browserUpdatePage.DisplayHtml = parentForm.TextToHtml(info, HorizontalAlignment.Left);
                    break;
                case cStatusFound: 
                    this.downloadLink = download;
                    // The browser shows the server's info page, and the download link is kept for
                    // the download button.
                    browserUpdatePage.Navigate(infoPage);
                    controlFlatButtonDownload.Enabled = true;
                    break;
                case cStatusError:
                    browserUpdatePage.DisplayHtml = GetErrorPage();                    
                    break;
                case cStatusUnknown:
                case cStatusNotFound:
                default:
                    // An unknown status (for example a 200 reply without both headers) is shown
                    // the same way as "no updates".
                    browserUpdatePage.DisplayHtml = GetNoUpdatesAvailablePage();
                    break;
            }
            return updateFound;
        }

        # endregion

        /// <summary>
        /// Liest die CadVersion aus der status-datei
        /// </summary>
        private static string GetCurrentEliteVersion(string usr, string version, string branche)
        {
            // The status file lies at usr\version\cad\glob\dflt\nt\status.
            string statusFilePath = string.Format("{0}\\{1}\\cad\\glob\\dflt\\nt\\status", usr, version);
            try
            {
                if (System.IO.File.Exists(statusFilePath))
                {
                    // Spaces become underscores and the branch plus "Update" is put in front, so
                    // branch "arc" with file text "4 SP1" gives "arcUpdate4_SP1"; a missing file
                    // or a read error gives null.
                    return System.IO.File.ReadAllText(statusFilePath).Replace(' ', '_').Insert(0, branche + "Update");
                }
            }
            catch {}            
            return null;
        }

        # region Download
        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Invoke runs the update on the control's thread and waits for it to finish.
            this.Invoke(new Action(() => { DownloadProgress(e); }));
        }
        private void DownloadProgress(DownloadProgressChangedEventArgs e)
        {
            if (!this.downloadProgressBar.Visible)
            {
                this.downloadProgressBar.Visible = true;
            }
            // ProgressPercentage runs from 0 to 100, matching the Maximum set in the constructor.
            this.downloadProgressBar.Value = e.ProgressPercentage;
        }

        private void WebClientDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Invoke(new Action(() => { OnDownloadCompleted(e); }));
        }

        private void OnDownloadCompleted(AsyncCompletedEventArgs e)
        {
            this.downloadProgressBar.Visible = false;
            if (e.Error != null)
            {
                DownloadStatus = eDownloadStatus.FinishedFail;
                // Shows the inner exception's message when it has one, otherwise the outer
                // message.
                MessageBox.Show((e.Error.InnerException != null && !string.IsNullOrEmpty(e.Error.InnerException.Message)) ? e.Error.InnerException.Message : e.Error.Message, 
                                TrtMsg.Get(TrtMsg.Group.CAD, 936, "ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // If there is no error but the client does not report success, no message is shown and
            // DownloadStatus is left unchanged.
            if (webClient.FileDownloadSuccessful)
            {
                DownloadStatus = eDownloadStatus.FinishedSuccess;
                if (MessageBox.Show(TrtMsg.Get(TrtMsg.Group.CAD, 11817, "Update installieren?"), TrtMsg.Get(TrtMsg.Group.CAD, 11816, "Download erfolgreich"), 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Accepting ends the CAD session; the installer path remains available through
                    // GetUpdateExePath.
                    this.parentForm.CallDoEndCad();
                }
            }
        }

        # endregion
   
        /// <summary>
        /// Returns null until a download has been started.
        /// </summary>
        public string GetUpdateExePath()
        {
            return downloadTempFile;
        }
        private string GetNoUpdatesAvailablePage() 
        {
            string infoNoUpdates = TrtMsg.Get(TrtMsg.Group.CAD, 9154, "Es stehen keine neuen Updates zur Verfügung");
            return parentForm.TextToHtml(infoNoUpdates, HorizontalAlignment.Left);
        }

        private string GetEmptyPage()
        {
            return parentForm.TextToHtml("", HorizontalAlignment.Left);
        }

        /// <summary>
        /// Baut die Warnung bei einem Fehler in der Verbindung auf.
        /// </summary>
        private string GetErrorPage()
        {
            string error = TrtMsg.Get(TrtMsg.Group.CAD, 9232, "Fehler bei Verbindungsaufbau!");
            return parentForm.TextToHtml(error, HorizontalAlignment.Left);
        }

        /// <summary>
        /// The browser fills the control, and a panel docked at the bottom holds the progress bar
        /// and the download and update buttons, whose Click events go to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.browserUpdatePage = new ControlWebBrowser();
            this.controlPanelButtons = new ControlPanel();
            this.downloadProgressBar = new ProgressBar();
            this.controlFlatButtonDownload = new ControlFlatButton();
            this.controlFlatButtonUpdate = new ControlFlatButton();

            this.controlPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // browserUpdatePage
            // 
            this.browserUpdatePage.AllowWebBrowserDrop = false;
            this.browserUpdatePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserUpdatePage.IsWebBrowserContextMenuEnabled = false;
            this.browserUpdatePage.Location = new System.Drawing.Point(0, 4);
            this.browserUpdatePage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.browserUpdatePage.MinimumSize = new System.Drawing.Size(18, 15);
            this.browserUpdatePage.Name = "browserUpdatePage";
            this.browserUpdatePage.ScriptErrorsSuppressed = true;
            this.browserUpdatePage.Size = new System.Drawing.Size(678, 187);
            this.browserUpdatePage.TabIndex = 3;
            this.browserUpdatePage.WebBrowserShortcutsEnabled = false;
            // 
            // controlPanelButtons
            // 
            this.controlPanelButtons.BorderColor = System.Drawing.Color.Empty;
            this.controlPanelButtons.BorderStyle = utilUIDotNet.Controls.BorderStyle.NONE;
            this.controlPanelButtons.Controls.Add(this.downloadProgressBar);
            this.controlPanelButtons.Controls.Add(this.controlFlatButtonDownload);
            this.controlPanelButtons.Controls.Add(this.controlFlatButtonUpdate);
            this.controlPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.controlPanelButtons.Location = new System.Drawing.Point(0, 191);
            this.controlPanelButtons.Name = "controlPanelButtons";
            this.controlPanelButtons.Size = new System.Drawing.Size(678, 30);
            this.controlPanelButtons.TabIndex = 4;
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadProgressBar.Location = new System.Drawing.Point(3, 4);
            this.downloadProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(319, 22);
            this.downloadProgressBar.TabIndex = 5;
            // 
            // controlFlatButtonDownload
            // 
            this.controlFlatButtonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.controlFlatButtonDownload.BackColor = System.Drawing.Color.Transparent;
            this.controlFlatButtonDownload.CheckedState = ControlFlatButton.CheckedStates.NotChecked;
            this.controlFlatButtonDownload.ForeColor = System.Drawing.Color.Gainsboro;
            this.controlFlatButtonDownload.HorizontalOffset = 0;
            this.controlFlatButtonDownload.Image = null;
            this.controlFlatButtonDownload.Location = new System.Drawing.Point(327, 4);
            this.controlFlatButtonDownload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.controlFlatButtonDownload.Name = "controlFlatButtonDownload";
            this.controlFlatButtonDownload.Size = new System.Drawing.Size(171, 22);
            this.controlFlatButtonDownload.TabIndex = 4;
            this.controlFlatButtonDownload.Text = "CAD#11815#Herunterladen";
            this.controlFlatButtonDownload.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.controlFlatButtonDownload.TooltipText = "";
            this.controlFlatButtonDownload.TransparentColor = System.Drawing.Color.Empty;
            this.controlFlatButtonDownload.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // controlFlatButtonUpdate
            // 
            this.controlFlatButtonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.controlFlatButtonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.controlFlatButtonUpdate.CheckedState = ControlFlatButton.CheckedStates.NotChecked;
            this.controlFlatButtonUpdate.ForeColor = System.Drawing.Color.Gainsboro;
            this.controlFlatButtonUpdate.HorizontalOffset = 0;
            this.controlFlatButtonUpdate.Image = null;
            this.controlFlatButtonUpdate.Location = new System.Drawing.Point(503, 4);
            this.controlFlatButtonUpdate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.controlFlatButtonUpdate.Name = "controlFlatButtonUpdate";
            this.controlFlatButtonUpdate.Size = new System.Drawing.Size(171, 22);
            this.controlFlatButtonUpdate.TabIndex = 3;
            this.controlFlatButtonUpdate.Text = "CAD#11401#Updates prüfen";
            this.controlFlatButtonUpdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.controlFlatButtonUpdate.TooltipText = "";
            this.controlFlatButtonUpdate.TransparentColor = System.Drawing.Color.Empty;
            this.controlFlatButtonUpdate.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // UserControlWelcomePageUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.Controls.Add(this.browserUpdatePage);
            this.Controls.Add(this.controlPanelButtons);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UserControlWelcomePageUpdate";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Size = new System.Drawing.Size(678, 221);
            this.controlPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
