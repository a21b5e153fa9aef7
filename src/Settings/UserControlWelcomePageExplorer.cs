/*
 * Shows a welcome-screen list of files as either tiles or a detail list, with footer buttons to
 * switch between the two views. The abstract base builds the list view, tooltip and footer
 * buttons, and lays them out from the parent form's sizes and colors in Init. Each subclass
 * refills the list by overriding UpdateExplorerContent, which the base calls from Init and again
 * whenever a view button changes the mode. The courses subclass lists PDF files from training
 * folders with optional PNG thumbnails and TXT tooltips, while the template subclass lists .d
 * files or a readme entry and passes double-clicked templates to subscribers.
 */
using cadUIDotNet.Properties;
using CutilDotNet.Helper;
using CutilDotNet.Translation;
using CutilDotNet.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Settings
{
    /// <summary>
    /// Subclasses supply the list content and the double-click action; the base class owns the
    /// layout and the switching between tile and detail view.
    /// </summary>
    public abstract class UserControlWelcomePageExplorer : utilUIDotNet.UserControls.UserControlBase
    {
        /// <summary>
        /// Supplies sizes, colors, image lists and paths; Init and both subclasses check it for
        /// null before use.
        /// </summary>
        protected  FormWelcomeScreen parentForm;

        protected ToolTip controlTip;

        private IContainer components;

        private ControlPanel controlPanelContent;

        private ControlPanel controlPanelHeader;

        protected ControlListView explorerListView;

        private ControlPanel controlPanelFooter;

        protected ControlFlatButton controlFlatButtonSpecial;

        private ControlFlatButton controlFlatButtonDetail;

        private ControlFlatButton controlFlatButtonTile;

        /// <summary>
        /// The requested view mode, which may differ from the list view's current View until
        /// UpdateExplorerContent runs.
        /// </summary>
        public bool UseTiles { get; set; }

        public UserControlWelcomePageExplorer(FormWelcomeScreen parentForm, bool useTiles)
        {
            this.parentForm = parentForm;
            this.UseTiles = useTiles;
            // Must run before the next lines, because it creates explorerListView and controlTip.
            InitializeComponent();
            SetToolTips();
            explorerListView.Trimming = StringTrimming.EllipsisPath;
            // A single headerless column about as wide as the list, so the detail view shows one
            // full-width name per row.
            explorerListView.AddColumn("", explorerListView.ClientSize.Width - 1);
            explorerListView.ProposedItemHeight = 28;
            explorerListView.HighlightColor = Colors.evnedexRed;
        }

        protected virtual void SetToolTips()
        {
            controlTip.AutoPopDelay = 5000;
            controlTip.InitialDelay = 250;
            controlTip.ReshowDelay = 500;
            controlTip.ShowAlways = true;
            controlTip.SetToolTip(controlFlatButtonDetail, TrtMsg.Get(TrtMsg.Group.Common, 6292, "Zur Listenansicht wechseln"));
            controlTip.SetToolTip(controlFlatButtonTile, TrtMsg.Get(TrtMsg.Group.Common, 11650, "Zur Miniaturansicht wechseln"));
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the list view and the tooltip created in InitializeComponent.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        public void Init()
        {
            // Without a parent form nothing is laid out and the list is not filled.
            if (parentForm == null) return;

            explorerListView.TileSize = parentForm.ThumbSize;
            explorerListView.TileTextAlign = ControlListView.TileTextAlignment.Below;
            controlPanelFooter.BackColor = parentForm.TabControlBackColor;
            explorerListView.BackColor = parentForm.TabControlBackColor;
            explorerListView.ForeColor = parentForm.TabControlForeColor;
            explorerListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            explorerListView.Width = controlPanelHeader.Width;
            explorerListView.Height = controlPanelHeader.Height;

            // Buttons are resized to the parent's square icon size only when the detail button is
            // taller than it is wide; with the designer's 24x24 size this is skipped.
            if (controlFlatButtonDetail.Height - controlFlatButtonDetail.Width > 0)
            {
                controlFlatButtonSpecial.Size = parentForm.SquareIconSize;
                controlFlatButtonDetail.Size = parentForm.SquareIconSize;
                controlFlatButtonTile.Size = parentForm.SquareIconSize;
            }

            // Buttons are placed right to left from the footer's right edge: tile, then detail,
            // then the special button two widths further left, which leaves a one-button gap.
            controlFlatButtonTile.Location = new Point(controlPanelFooter.Width - controlFlatButtonTile.Width, controlFlatButtonTile.Location.Y);
            controlFlatButtonDetail.Location = new Point(controlFlatButtonTile.Location.X - controlFlatButtonDetail.Width, controlFlatButtonDetail.Location.Y);
            controlFlatButtonSpecial.Location = new Point(controlFlatButtonDetail.Location.X - 2 * controlFlatButtonSpecial.Width, controlFlatButtonSpecial.Location.Y);

            controlFlatButtonDetail.Image = DpiScale.ScaledBitmap(parentForm.UseHDPIImages ? Resources.list48 : Resources.list, parentForm.SquareIconSize);
            controlFlatButtonTile.Image = DpiScale.ScaledBitmap(parentForm.UseHDPIImages ? Resources.tile48 : Resources.tile, parentForm.SquareIconSize);

            UpdateExplorerContent();
        }

        /// <summary>
        /// True only when the requested mode and the current view differ; for example, clicking the
        /// tile button while already in Tile view returns false and skips the reload.
        /// </summary>
        private bool SwitchViewNecessary()
        {
            return (UseTiles && explorerListView.View == System.Windows.Forms.View.Details) ||
                   (!UseTiles && explorerListView.View == System.Windows.Forms.View.Tile);
        }

        public virtual void UpdateExplorerContent()
        {
            // Clearing the items and resetting View here lets overrides call the base first and
            // then add items for the new mode.
            explorerListView.Items.Clear();
            explorerListView.View = UseTiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.Details;
            explorerListView.Invalidate();
        }

        /// <summary>
        /// imageThumbnail keeps the caller's default index unless the API returns a bitmap and
        /// tiles are in use; description is always set by the API's out parameter.
        /// </summary>
        protected void GetThumbnailAndDescriptionFromEliteFile(string fileName, ref int imageThumbnail, out string description)
        {
            IntPtr iconApi = ELITEAPI.GetEliteFileBitmap(fileName, FormWelcomeScreen.EliteThumbSize, out description);
            if (iconApi != IntPtr.Zero)
            {
                // The bitmap is copied from the handle, so the handle can be deleted below once
                // the copy is disposed.
                Bitmap iconBitmap = Image.FromHbitmap(iconApi);

                if (UseTiles)
                {
                    imageThumbnail = parentForm.ImageListThumbs.AddBitmap(fileName,
                            DpiScale.ScaledBitmap(iconBitmap, FormWelcomeScreen.EliteThumbSize),
                            Color.White, true);
                }
                iconBitmap.Dispose();

                if (iconApi != IntPtr.Zero)
                    API.DeleteObject(iconApi);
            }
        }

        public bool HasItems()
        {
            return explorerListView.Items.Count > 0;
        }

        protected abstract void ControlListViewCourses_DoubleClick(object sender, EventArgs e);

        protected virtual void ControlFlatButtonSpecial_Click(object sender, EventArgs e)
        {
        }

        private void ControlFlatButtonDetail_Click(object sender, EventArgs e)
        {
            // Detail and tile clicks only reload the list when the current view actually has to
            // change.
            UseTiles = false;

            if (SwitchViewNecessary())
                UpdateExplorerContent();
        }

        private void ControlFlatButtonTile_Click(object sender, EventArgs e)
        {
            UseTiles = true;

            if (SwitchViewNecessary())
                UpdateExplorerContent();
        }

        public int GetFooterHeight()
        {
            return controlPanelFooter.Height;
        }

        private void InitializeComponent()
        {
            components = new Container();
            explorerListView = new ControlListView(components);
            controlPanelContent = new ControlPanel();
            controlPanelHeader = new ControlPanel();
            controlPanelFooter = new ControlPanel();
            controlFlatButtonSpecial = new ControlFlatButton();
            controlFlatButtonDetail = new ControlFlatButton();
            controlFlatButtonTile = new ControlFlatButton();
            controlTip = new ToolTip(components);
            controlPanelContent.SuspendLayout();
            controlPanelFooter.SuspendLayout();
            SuspendLayout();
            //
            //controlPanelContent
            //
            controlPanelContent.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            controlPanelContent.BorderColor = Color.Transparent;
            controlPanelContent.BorderStyle = utilUIDotNet.Controls.BorderStyle.Shadow;
            controlPanelContent.Controls.Add(controlPanelHeader);
            controlPanelContent.Controls.Add(controlPanelFooter);
            controlPanelContent.Dock = DockStyle.Fill;
            controlPanelContent.ForeColor = System.Drawing.Color.Black;
            controlPanelContent.Location = new Point(0, 0);
            controlPanelContent.Margin = new Padding(0);
            controlPanelContent.Name = "controlPanelContent";
            controlPanelContent.Size = new Size(678, 224);
            controlPanelContent.TabIndex = 0;
            //
            //controlPanelHeader
            //
            controlPanelHeader.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            controlPanelHeader.BorderColor = Color.Transparent;
            controlPanelHeader.BorderStyle = utilUIDotNet.Controls.BorderStyle.Shadow;
            controlPanelHeader.Controls.Add(explorerListView);
            controlPanelHeader.Dock = DockStyle.Fill;
            controlPanelHeader.ForeColor = System.Drawing.Color.Black;
            controlPanelHeader.Location = new Point(0, 0);
            controlPanelHeader.Margin = new Padding(0);
            controlPanelHeader.Name = "controlPanelHeader";
            controlPanelHeader.Size = new Size(678, 200);
            controlPanelHeader.TabIndex = 1;
            //
            //explorerListView
            //
            explorerListView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            explorerListView.BackColor = Color.FromArgb(40, 40, 40);
            explorerListView.ColumnResizeStyle = ColumnHeaderAutoResizeStyle.HeaderSize;
            explorerListView.FilterEmptyElement = -1;
            explorerListView.Font = new System.Drawing.Font("Segoe UI", 9F);
            explorerListView.ForeColor = Color.Gainsboro;
            explorerListView.FullRowSelect = true;
            explorerListView.HeaderStyle = ColumnHeaderStyle.None;
            explorerListView.HighlightColor = Color.FromArgb(105, 0, 120, 215);
            explorerListView.HighlightItems = false;
            explorerListView.LabelWrap = false;
            explorerListView.Location = new Point(0, 0);
            explorerListView.Margin = new Padding(2);
            explorerListView.Name = "explorerListView";
            explorerListView.OwnerDraw = true;
            explorerListView.ScaledImages = false;
            explorerListView.SearchText = "";
            explorerListView.ShowItemToolTips = true;
            explorerListView.Size = new Size(678, 200);
            explorerListView.TabIndex = 2;
            explorerListView.TileSize = new Size(224, 224);
            explorerListView.TileTextAlign = ControlListView.TileTextAlignment.Right;
            explorerListView.Trimming = StringTrimming.None;
            explorerListView.UseCompatibleStateImageBehavior = false;
            explorerListView.View = System.Windows.Forms.View.Tile;
            explorerListView.DoubleClick += new System.EventHandler(this.ControlListViewCourses_DoubleClick);
            //
            //controlPanelFooter
            //
            controlPanelFooter.BackColor = Color.FromArgb(40, 40, 40);
            controlPanelFooter.BorderColor = Color.Transparent;
            controlPanelFooter.BorderStyle = utilUIDotNet.Controls.BorderStyle.Shadow;
            controlPanelFooter.Controls.Add(controlFlatButtonSpecial);
            controlPanelFooter.Controls.Add(controlFlatButtonDetail);
            controlPanelFooter.Controls.Add(controlFlatButtonTile);
            controlPanelFooter.Dock = DockStyle.Bottom;
            controlPanelFooter.Location = new Point(0, 200);
            controlPanelFooter.Margin = new Padding(2);
            controlPanelFooter.Name = "controlPanelFooter";
            controlPanelFooter.Size = new Size(678, 24);
            controlPanelFooter.TabIndex = 3;
            //
            //controlFlatButtonSpecial
            //
            controlFlatButtonSpecial.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            controlFlatButtonSpecial.BackColor = Color.Transparent;
            controlFlatButtonSpecial.CheckedState = ControlFlatButton.CheckedStates.isUnchecked;
            controlFlatButtonSpecial.ForeColor = Color.Gainsboro;
            controlFlatButtonSpecial.HorizontalOffset = 0;
            controlFlatButtonSpecial.Image = null;
            controlFlatButtonSpecial.Location = new Point(582, 0);
            controlFlatButtonSpecial.Name = "controlFlatButtonSpecial";
            controlFlatButtonSpecial.Size = new System.Drawing.Size(24, 24);
            controlFlatButtonSpecial.TabIndex = 4;
            controlFlatButtonSpecial.TextAlign = HorizontalAlignment.Center;
            controlFlatButtonSpecial.TooltipText = "";
            controlFlatButtonSpecial.TransparentColor = Color.Empty;
            controlFlatButtonSpecial.Visible = false;
            controlFlatButtonSpecial.Click += new System.EventHandler(ControlFlatButtonSpecial_Click);
            //
            //controlFlatButtonDetail
            //
            controlFlatButtonDetail.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            controlFlatButtonDetail.BackColor = Color.Transparent;
            controlFlatButtonDetail.CheckedState = ControlFlatButton.CheckedStates.isUnchecked;
            controlFlatButtonDetail.ForeColor = Color.Gainsboro;
            controlFlatButtonDetail.HorizontalOffset = 0;
            controlFlatButtonDetail.Image = null;
            controlFlatButtonDetail.Location = new Point(630, 0);
            controlFlatButtonDetail.Name = "controlFlatButtonDetail";
            controlFlatButtonDetail.Size = new System.Drawing.Size(24, 24);
            controlFlatButtonDetail.TabIndex = 5;
            controlFlatButtonDetail.TextAlign = HorizontalAlignment.Center;
            controlFlatButtonDetail.TransparentColor = Color.Empty;
            controlFlatButtonDetail.Click += new System.EventHandler(ControlFlatButtonDetail_Click);
            //
            //controlFlatButtonTile
            //
            controlFlatButtonTile.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            controlFlatButtonTile.BackColor = Color.Transparent;
            controlFlatButtonTile.CheckedState = ControlFlatButton.CheckedStates.isUnchecked;
            controlFlatButtonTile.ForeColor = Color.Gainsboro;
            controlFlatButtonTile.HorizontalOffset = 0;
            controlFlatButtonTile.Image = null;
            controlFlatButtonTile.Location = new Point(654, 0);
            controlFlatButtonTile.Name = "controlFlatButtonTile";
            controlFlatButtonTile.Size = new System.Drawing.Size(24, 24);
            controlFlatButtonTile.TabIndex = 6;
            controlFlatButtonTile.TextAlign = HorizontalAlignment.Center;
            controlFlatButtonTile.TransparentColor = Color.Empty;
            controlFlatButtonTile.Click += new System.EventHandler(ControlFlatButtonTile_Click);
            //
            //UserControlWelcomePageExplorer
            //
            AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 15.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            Controls.Add(controlPanelContent);
            Margin = new Padding(4, 5, 4, 5);
            Name = "UserControlWelcomePageExplorer";
            Size = new Size(678, 224);
            controlPanelContent.ResumeLayout(false);
            controlPanelFooter.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

    public class UserControlWelcomePageCourses : UserControlWelcomePageExplorer
    {
        public UserControlWelcomePageCourses(FormWelcomeScreen parentForm, bool useTiles) : base(parentForm, useTiles)
        {
        }

        public override void UpdateExplorerContent()
        {
            base.UpdateExplorerContent();

            // AddTrainingPaths leaves the main training path as the last entry, which the fallback
            // lookups below rely on.
            List<string> pathList = new List<string>();
            AddTrainingPaths(pathList);

            foreach (var pdfFileName in PathHelper.GetFileList(pathList, "*.pdf"))
            {
                try
                {
                    // Example: for C:\T\intro.pdf, pointPos points at the dot and pathPos just
                    // after the last backslash, so length covers "intro" and the first guess is
                    // C:\T\intro.png.
                    int pointPos = pdfFileName.LastIndexOf('.');
                    int pathPos = pdfFileName.LastIndexOf('\\') + 1;
                    int length = pointPos - pathPos;
                    string pngPath = pdfFileName.Substring(0, pointPos) + ".png";
                    if (!File.Exists(pngPath))
                        pngPath = pathList[pathList.Count-1] + pdfFileName.Substring(pathPos, length) + ".png";
                    // The default image comes from the thumbnail list in tile view or the icon
                    // list in detail view, and is replaced only by a readable PNG.
                    int imageThumbnail = UseTiles ? parentForm.ImagePdf : parentForm.IconPdf;

                    string txtPath = pdfFileName.Substring(0, pointPos) + ".txt";
                    if (!File.Exists(txtPath))
                        txtPath = pathList[pathList.Count - 1] + pdfFileName.Substring(pathPos, length) + ".txt";

                    string hint = pdfFileName;
                    if (UseTiles && File.Exists(pngPath))
                    {
                        // An image that can't be read leaves the PDF image.
                        try
                        {
                            imageThumbnail = parentForm.ImageListThumbs.AddBitmap(pngPath, new Bitmap(pngPath), Color.White, false);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (File.Exists(txtPath))
                    {
                        // When a text file exists, its lines replace the path as the tooltip, each
                        // followed by a newline; an empty file gives an empty tooltip.
                        hint = "";
                        try
                        {
                            using (StreamReader sr = File.OpenText(txtPath))
                            {
                                string line;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    hint += line + "\n";
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A read failure falls back to the full PDF path as the tooltip.
                            hint = pdfFileName;
                        }
                    }
                    // The item shows the file name with its extension; Tag keeps the full path for
                    // the double-click handler.
                    var item = (new System.Windows.Forms.ListViewItem(Path.GetFileName(pdfFileName), imageThumbnail) { ToolTipText = hint, Tag = pdfFileName });
                    explorerListView.Items.Add(item);
                }
                catch (Exception)
                {
                }
            }
        }

        private void AddTrainingPaths(List<string> pathList)
        {
            if (pathList == null || parentForm == null || string.IsNullOrEmpty(parentForm.InstallPathU))
                return;

            // Trailing backslashes are trimmed from the install path before it is passed on.
            string trainingPath = parentForm.Branche.GetTrainingPath(parentForm.InstallPathU.TrimEnd('\\'), parentForm.EliteVersion, parentForm.Language);
            pathList.Add(trainingPath);
            if (!string.IsNullOrEmpty(parentForm.Area))
            {
                // If the suffix is empty, the result equals trainingPath and the check below skips
                // it; otherwise it goes to index 0 so the main path stays last.
                string secondTrainingPath = trainingPath + parentForm.Branche.GetSecondTrainingPath(parentForm.Language, parentForm.Area);
                if (!string.IsNullOrEmpty(secondTrainingPath) && trainingPath != secondTrainingPath)
                    pathList.Insert(0, secondTrainingPath);
            }
        }

        protected override void ControlListViewCourses_DoubleClick(object sender, EventArgs e)
        {
            if (explorerListView.SelectedItems.Count > 0)
            {
                // Opens the selected PDF through its path stored in Tag.
                FileHelper.StartProcess(explorerListView.SelectedItems[0].Tag.ToString());
            }
        }
    }

    public class UserControlWelcomePageTemplate : UserControlWelcomePageExplorer
    {
        /// <summary>
        /// Receives the template file chosen by double-click; while nothing is subscribed,
        /// double-clicks do nothing at all.
        /// </summary>
        public event DotNetCallbackEventHandler SetOpenTemplate = null;

        public UserControlWelcomePageTemplate(FormWelcomeScreen parentForm, bool useTiles) : base(parentForm, useTiles)
        {
        }

        public override void UpdateExplorerContent()
        {
            base.UpdateExplorerContent();

            if (parentForm == null)
                return;
            try
            {
                if (!string.IsNullOrEmpty(parentForm.TemplatePath) && Directory.Exists(parentForm.TemplatePath))
                {
                    foreach (var file in Directory.GetFiles(parentForm.TemplatePath, "*.d"))
                    {
                        var fileName = Path.GetFileName(file);
                        // Names starting with "~$" are skipped.
                        if (!fileName.StartsWith("~$"))
                        {
                            try
                            {
                                // Same default as for the courses: tile image or detail icon,
                                // possibly replaced by the file's embedded bitmap.
                                int imageThumbnail = UseTiles ? parentForm.ImageElite : parentForm.IconElite;
                                string thumbnailDescription = "";
                                GetThumbnailAndDescriptionFromEliteFile(file, ref imageThumbnail, out thumbnailDescription);
                                var item = (new System.Windows.Forms.ListViewItem(fileName, imageThumbnail)
                                {
                                    ToolTipText = string.IsNullOrEmpty(thumbnailDescription) ? fileName.Remove(fileName.LastIndexOf(".")) : thumbnailDescription, 
                                    Tag = file
                                });
                                explorerListView.Items.Add(item);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
            }

            // The readme entry appears only when no template was listed, including when the
            // template folder is missing or unreadable; its Tag holds the value of
            // GetTemplateReadme.
            if (explorerListView.Items.Count == 0)
            {
                var templateReadme = parentForm.GetTemplateReadme();
                if (!string.IsNullOrEmpty(templateReadme))
                {
                    var item = (new System.Windows.Forms.ListViewItem(TrtMsg.Get(TrtMsg.Group.Common, 11646, "Projektvorlagen"), UseTiles ? parentForm.ImagePdf : parentForm.IconPdf)
                    {
                        ToolTipText = templateReadme,
                        Tag = templateReadme
                    });
                    explorerListView.Items.Add(item);
                }
            }
        }

        protected override void ControlListViewCourses_DoubleClick(object sender, EventArgs e)
        {
            if (SetOpenTemplate != null)
            {
                if (explorerListView.SelectedItems.Count > 0 && parentForm != null)
                {
                    string fileName = explorerListView.SelectedItems[0].Tag.ToString();
                    // Both template files and the readme entry are checked for existence first; a
                    // missing one shows a message instead of opening.
                    if (File.Exists(fileName))
                    {
                        // A PDF, such as the readme entry, is opened directly instead of being
                        // passed to subscribers.
                        if (fileName.EndsWith(".pdf"))
                            FileHelper.StartProcess(fileName);
                        else
                            SetOpenTemplate?.Invoke(sender, new FormWelcomeScreen.OpenTemplateCallbackArgs(fileName, parentForm.GetEncoding()));
                    }
                    else
                        System.Windows.Forms.MessageBox.Show(string.Format(TrtMsg.Get(TrtMsg.Group.Common, 270, "Datei %s nicht gefunden!").Replace("%s", "{0}"), fileName), TrtMsg.Get(TrtMsg.Group.Common, 3185, "Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }

    }
}
