/*
 * Builds and drives a start-up window with a header row (project group and project combo boxes, a
 * new-project button and four icon buttons), a tabbed content area and a news browser footer.
 * After construction the host is expected to set properties and the branch, call Init and the
 * InitPage methods, and Project.Set, then show the form. Each time the form becomes visible it
 * reloads the project lists from the file system, refreshes the recent-file and template pages and
 * picks a start tab. User actions come back to the host through DotNetCallbackEventHandler events;
 * the open actions hide the form first. Closing only hides the form, so the instance lives until
 * DisposeWelcomeScreen is called.
 */
using CutilDotNet.Extensions;
using CutilDotNet.Helper;
using CutilDotNet.Translation;
using CutilDotNet.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using utilUIDotNet;
using utilUIDotNet.Controls;
using utilUIDotNet.Forms;
using utilUIDotNet.UserControls;
using utilUIDotNet.Util;

namespace cadUIDotNet.Settings
{
  /// <summary>
  /// Welcome window whose layout is scaled at runtime from the sizes set up in InitializeComponent
  /// and whose pages are added on demand by the InitPage methods.
  /// </summary>
  public class FormWelcomeScreen : FormChild
  {

    /// <summary>
    /// Indexes into ImageList for the tile-sized images; InitImageLists sets each one from the
    /// return value of AddResource or AddBitmap.
    /// </summary>
    public int ImageFirstStep { get; set; }
    public int ImageFolder { get; set; }
    public int ImageWeb { get; set; }
    public int ImageDxf { get; set; }
    public int ImageDwg { get; set; }
    public int ImageElite { get; set; }
    public int ImageIfc { get; set; }
    public int ImagePdf { get; set; }
    public int ImagePixel { get; set; }
    public int ImageUnknown { get; set; }
    public int ImageVector { get; set; }
    public int ImageInterfaces { get; set; }
    public int ImageSketchup { get; set; }

    /// <summary>
    /// Indexes into ImageList for the small square icons, drawn at SquareIconSize;
    /// GetThumbnailFromExtension picks these when no tile is wanted.
    /// </summary>
    public int IconDxf { get; set; }
    public int IconDwg { get; set; }
    public int IconElite { get; set; }
    public int IconIfc { get; set; }
    public int IconPdf { get; set; }
    public int IconPixel { get; set; }
    public int IconUnknown { get; set; }
    public int IconVector { get; set; }
    public int IconInterfaces { get; set; }
    public int IconSketchup { get; set; }

    /// <summary>
    /// Both lists are set to the same utilUI.ResourceImageList, so tile and icon indexes live in
    /// one shared list.
    /// </summary>
    public ResourceImageList ImageList { get; set; }
    public ResourceImageList ImageListThumbs { get; set; }

    public Size ThumbSize { get; set; }
    public Size SquareIconSize { get; set; }

    public bool UseHDPIImages { get; set; }
    public static Size EliteThumbSize = utilUI.DpiScale.ScaledSize(new Size(540, 540));

    /// <summary>
    /// Project location and selection filled by the host through Project.Set; InitProject, the
    /// combo handler and UpdateProjectVisibilityAndPosition all read it.
    /// </summary>
    private FormWelcomeScreen.ProjectData project;

    /// <summary>
    /// Half of the DPI scale factor, set in AdjustControls and used only by ScaleValue when sizing
    /// the title logo.
    /// </summary>
    private double scaleFactor = 1.0;
    /// <summary>
    /// Mirrors visibility: VisibleChanged and OnClosing keep it current, and IsUpdateAvailable
    /// reads it to choose which message box to show.
    /// </summary>
    private bool isVisible;
    /// <summary>
    /// Last update result from IsUpdateAvailable; ShowPageStart uses it to prefer the update tab,
    /// and it is cleared when the user declines the download.
    /// </summary>
    private bool internetUpdateAvailable;
    /// <summary>
    /// Makes AdjustSize take effect once, so repeated calls do not keep growing the form or
    /// shifting the combo boxes.
    /// </summary>
    private bool isAdjusted;
    /// <summary>
    /// Stays false until the first InitProject, so combo selection events fired while the form is
    /// being built are ignored.
    /// </summary>
    private bool isInitialized;

    private UserControlWelcomePageUpdate tabPageUpdate;
    private UserControlWelcomePageRecentlyUsedFiles tabPageRecentlyUsedFiles;
    private UserControlWelcomePageCourses tabPageCourses;
    private UserControlWelcomePageTemplate tabPageTemplate;
    /// <summary>
    /// Combo box and new-project button positions captured in AdjustControls; AdjustSize shifts the
    /// Y values, and UpdateProjectVisibilityAndPosition places the controls from these saved
    /// points, not from their current locations.
    /// </summary>
    private Point posProject;
    private Point posProjectGroup;
    private Point posProjectNew;
    /// <summary>
    /// True while InitProject refills the combo boxes, so the SelectedIndexChanged handler does not
    /// treat the programmatic selection as a user choice and open a project.
    /// </summary>
    private bool preventProjectEvent;

    public Branche Branche { get; private set; }

    public Color TabControlBackColor { get; set; }

    public Color TabControlForeColor { get; set; }

    /// <summary>
    /// Replaces the default branch object created in the constructor; Init, the news and help
    /// methods and the document paths all ask Branche for logos, URLs and folders.
    /// </summary>
    public void SetBranche(string br, string module)
    {
      this.Branche = BrancheFactory.GetBranche(br, module);
    }

    public bool UseUnicodeFileSelect { get; set; }

    /// <summary>
    /// Returns 1200 when UseUnicodeFileSelect is set, otherwise 0x100; the result is a ushort like
    /// the encoding argument taken by OpenFileCallbackArgs and OpenTemplateCallbackArgs.
    /// </summary>
    public ushort GetEncoding()
    {
      if (UseUnicodeFileSelect)
        return 1200;
      else
        return 0x100;
    }

    /// <summary>
    /// Host callbacks. The open handlers in this class raise them only when a subscriber exists and
    /// hide the form before raising.
    /// </summary>
    public event DotNetCallbackEventHandler OpenSampleFiles;

    public event DotNetCallbackEventHandler SetOpenFile;

    public event DotNetCallbackEventHandler SetOpenProject;

    public event DotNetCallbackEventHandler SetOpenHelp;

    public event DotNetCallbackEventHandler SetOpenTemplate;

    public event DotNetCallbackEventHandler ClearRecentlyUsedFiles;

    public event DotNetCallbackEventHandler DisposeAfterHide;

    public event DotNetCallbackEventHandler DoEndCad;

    public string InstallPathU { get; set; }

    /// <summary>
    /// Reports NotActive when no update page was added; OnFormClosing uses this to skip
    /// DisposeAfterHide while a download is Active.
    /// </summary>
    public eDownloadStatus DownloadStatus()
    {
      if (tabPageUpdate != null)
        return tabPageUpdate.DownloadStatus; 
      else
        return eDownloadStatus.NotActive;
    }

    /// <summary>
    /// Returns an empty string when there is no update page.
    /// </summary>
    public string GetUpdateExePath()
    {
      if (tabPageUpdate != null)
        return tabPageUpdate.GetUpdateExePath();
      return "";
    }

    public string Language { get; set; }

    public string Area { get; set; }

    public string EliteVersion { get; set; }

    public bool IsVisible
    {
      get 
      {
        return isVisible;
      }
    }

    public bool UseTestPage { get; set; }

    /// <summary>
    /// The order of calls matters: AdjustControls sets SquareIconSize and UseHDPIImages, which
    /// InitImageLists reads to scale its bitmaps, and both need the controls created by
    /// InitializeComponent.
    /// </summary>
    public FormWelcomeScreen()
    {
      this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer |
              ControlStyles.OptimizedDoubleBuffer, true);
      this.ForeColor = Color.FromArgb(220, 220, 220);
      // Tile bitmaps in InitImageLists are scaled to this size; Init later recalculates ThumbSize
      // from the panel width, but images already added keep the size they were built with.
      this.ThumbSize = utilUI.DpiScale.ScaledSize(new Size(224, 224));

      this.InitializeComponent();
      this.SetToolTips();

      this.AdjustControls();

      this.InitImageLists();

      // Defaults that the host is expected to overwrite through the public properties and
      // SetBranche before Init and showing the form.
      this.InstallPathU = "C:\\Program Files\\EliteSuite\\ELITECAD14AR\\u";
      this.Branche = new AR();
      this.Language = "de";
      this.Area = "at";
      this.EliteVersion = "1400";

      this.project = new FormWelcomeScreen.ProjectData();
      // Overrides the 10000 set in InitializeComponent.
      this.NewsBrowser.TimeOut = 5000;
      this.TabControlBackColor = Color.White;
      this.TabControlForeColor = Color.Black;
      this.UseUnicodeFileSelect = false;
    }

    private void SetToolTips()
    {
      // Tooltip delays are in milliseconds: shown after 250, hidden after 5000, and 500 between
      // moving from one control to the next.
      this.controlTip.AutoPopDelay = 5000;
      this.controlTip.InitialDelay = 250;
      this.controlTip.ReshowDelay = 500;
      this.controlTip.ShowAlways = true;

      this.controlTip.SetToolTip(this.controlFlatButtonProjectNew, TrtMsg.Get(TrtMsg.Group.AR, 976, "Neues Projekt erstellen"));
      this.controlTip.SetToolTip(this.controlComboBoxProject, TrtMsg.Get(TrtMsg.Group.CAD, 5505, "Projekt"));
      this.controlTip.SetToolTip(this.controlComboBoxProjectGroup, TrtMsg.Get(TrtMsg.Group.CAD, 10656, "Projektgruppe"));

      this.controlTip.SetToolTip(this.controlFlatButtonSampleFiles, TrtMsg.Get(TrtMsg.Group.CAD, 10307, "Beispielprojekte"));
      this.controlTip.SetToolTip(this.controlFlatButtonHotline, TrtMsg.Get(TrtMsg.Group.CAD, 11519, "Hotline"));
      this.controlTip.SetToolTip(this.controlFlatButtonInnovations, TrtMsg.Get(TrtMsg.Group.CAD, 10790, "Neuerungen"));
      this.controlTip.SetToolTip(this.controlFlatButtonHelp, TrtMsg.Get(TrtMsg.Group.CAD, 2032, "Hilfe"));
    }

    /// <summary>
    /// Only stores the two colors; nothing is repainted here, so they take effect wherever the
    /// pages read them next.
    /// </summary>
    public void ChangeTheme(bool dark)
    {
      this.TabControlBackColor = dark ? Color.FromArgb(40, 40, 40) : Color.White;
      this.TabControlForeColor = dark ? Color.Gainsboro : Color.Black;
    }

    /// <summary>
    /// Sizes the thumbnails and the title logo from the current layout, so it must run after the
    /// form has its final width and after SetBranche.
    /// </summary>
    public void Init()
    {
      // Splits the content width, less padding, a scroll bar and four gaps of scaled 2 pixels,
      // into three equal squares. Example at 100% scale with a 17 pixel scroll bar: (702 - 6 - 17
      // - 8) / 3 = 223, so ThumbSize becomes 223 x 223.
      int size = (this.controlPanelContent.Size.Width - this.controlPanelContent.Padding.Horizontal -
                  SystemInformation.VerticalScrollBarWidth - utilUI.DpiScale.ScaledValue(2) * 4) / 3;
      this.ThumbSize = new Size(size, size);

      Bitmap titleImage = this.Branche.GetLogo();
      // The logo is drawn at half its pixel size times the DPI factor. A 1600 x 400 logo at 100%
      // gives 800 x 200.
      int w = this.ScaleValue(titleImage.Width);
      int h = this.ScaleValue(titleImage.Height);

      // A logo wider than the title panel is shrunk to the panel width, keeping its aspect ratio.
      // Example: 800 x 200 into a 702 wide panel gives a ratio of 0.8775 and a height of
      // (int)(175.5 + 0.5) = 176, so the logo is 702 x 176.
      if (this.controlPanelTitle.Width < w)
      {
        double aspectRatio = (double)this.controlPanelTitle.Width / w;
        int newHeight = (int)(h * aspectRatio + 0.5);
        if (newHeight > 0)
        {
          h = newHeight;
          w = this.controlPanelTitle.Width;
        }
      }
      this.controlPanelTitle.BackgroundImage = utilUI.DpiScale.ScaledBitmap(titleImage, new Size(w, h));

      this.Branche.InitPageMain(this);

      // Locks the width at the current size and lets the height grow up to the height of the
      // virtual screen, so the form can only be resized vertically.
      this.MinimumSize = this.Size;
      this.MaximumSize = new Size(MinimumSize.Width, SystemInformation.VirtualScreen.Height);
    }

    /// <summary>
    /// Registers every welcome image once in the shared resource list, storing the returned
    /// indexes. Tiles are scaled to ThumbSize and icons to SquareIconSize, so AdjustControls must
    /// have run first.
    /// </summary>
    private void InitImageLists()
    {
      this.ImageList = utilUI.ResourceImageList;
      this.ImageListThumbs = utilUI.ResourceImageList;

      ImageFirstStep = this.ImageList.AddResource("welcome_file_first_step_", utilUI.Colors.TransparencyImage);
      ImageFolder = this.ImageList.AddResource("mgr_folder_", utilUI.Colors.TransparencyImage);
      ImageWeb = this.ImageList.AddResource("welcome_file_web_", utilUI.Colors.TransparencyImage);

      ImageUnknown = this.ImageList.AddBitmap("WelcomeScreenImageUnknown", utilUI.DpiScale.ScaledBitmap(Properties.Resources.UNKNOWN540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImageElite = this.ImageList.AddBitmap("WelcomeScreenImageElite", utilUI.DpiScale.ScaledBitmap(Properties.Resources.ELITE540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImagePdf = this.ImageList.AddBitmap("WelcomeScreenImagePdf", utilUI.DpiScale.ScaledBitmap(Properties.Resources.PDF540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImageDxf = this.ImageList.AddBitmap("WelcomeScreenImageDxf", utilUI.DpiScale.ScaledBitmap(Properties.Resources.DXF540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      this.ImageDwg = this.ImageList.AddBitmap("WelcomeScreenImageDwg", utilUI.DpiScale.ScaledBitmap(Properties.Resources.DWG540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImageIfc = this.ImageList.AddBitmap("WelcomeScreenImageIfc", utilUI.DpiScale.ScaledBitmap(Properties.Resources.IFC540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImageVector = this.ImageList.AddBitmap("WelcomeScreenImageVector", utilUI.DpiScale.ScaledBitmap(Properties.Resources.VECTOR540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      ImagePixel = this.ImageList.AddBitmap("WelcomeScreenImagePixel", utilUI.DpiScale.ScaledBitmap(Properties.Resources.IMAGE540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      this.ImageInterfaces = this.ImageList.AddBitmap("WelcomeScreenImageInterfaces", utilUI.DpiScale.ScaledBitmap(Properties.Resources.INTERFACES540, ThumbSize), utilUI.Colors.TransparencyImage, false);
      this.ImageSketchup = this.ImageList.AddBitmap("WelcomeScreenImageSketchup", utilUI.DpiScale.ScaledBitmap(Properties.Resources.SKP540, ThumbSize), utilUI.Colors.TransparencyImage, false);

      // When UseHDPIImages is set, the 48 pixel source bitmaps are used so that upscaling to
      // SquareIconSize starts from a larger image.
      IconUnknown = this.ImageList.AddBitmap("WelcomeScreenIconUnknown", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.UNKNOWN48 : Properties.Resources.UNKNOWN, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconElite = this.ImageList.AddBitmap("WelcomeScreenIconElite", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.ELITE48 : Properties.Resources.ELITE, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconPdf = this.ImageList.AddBitmap("WelcomeScreenIconPdf", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.PDF48 : Properties.Resources.PDF, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconDxf = this.ImageList.AddBitmap("WelcomeScreenIconDxf", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.DXF48 : Properties.Resources.DXF, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      this.IconDwg = ImageList.AddBitmap("WelcomeScreenIconDwg", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.DWG48 : Properties.Resources.DWG, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconIfc = this.ImageList.AddBitmap("WelcomeScreenIconIfc", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.IFC48 : Properties.Resources.IFC, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      this.IconVector = this.ImageList.AddBitmap("WelcomeScreenIconVector", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.VECTOR48 : Properties.Resources.VECTOR, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconPixel = this.ImageList.AddBitmap("WelcomeScreenIconPixel", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.IMAGE48 : Properties.Resources.IMAGE, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconInterfaces = this.ImageList.AddBitmap("WelcomeScreenIconInterfaces", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.INTERFACES48 : Properties.Resources.INTERFACES, SquareIconSize), utilUI.Colors.TransparencyImage, false);
      IconSketchup = this.ImageList.AddBitmap("WelcomeScreenIconSketchup", utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.SKP48 : Properties.Resources.SKP, SquareIconSize), utilUI.Colors.TransparencyImage, false);
    }

    /// <summary>
    /// Adapts the layout from InitializeComponent to the DPI scale: it squares the icon buttons,
    /// picks the HDPI bitmaps, saves the combo box positions and sets the news browser to a fixed
    /// aspect ratio.
    /// </summary>
    private void AdjustControls()
    {
      this.scaleFactor = utilUI.DpiScale.ScaleFactor / 2.0;
      
      SquareIconSize = new Size(controlFlatButtonSampleFiles.Height, controlFlatButtonSampleFiles.Height);
      // dh is how much taller than wide the sample-files button is after scaling; only a positive
      // value changes anything.
      int dh = controlFlatButtonSampleFiles.Height - controlFlatButtonSampleFiles.Width;
      if (dh > 0)
      {
        controlFlatButtonSampleFiles.Size = SquareIconSize;
        controlFlatButtonInnovations.Size = SquareIconSize;
        controlFlatButtonHelp.Size = SquareIconSize;
        controlFlatButtonHotline.Size = SquareIconSize;

        // Each enlarged button keeps its left edge, so the four buttons are pulled left by 4, 3, 2
        // and 1 times dh. This keeps the Hotline button's right edge and the 4 pixel gaps between
        // them; with dh = 6, Hotline moves from 672 to 666 and Help from 644 to 632.
        controlFlatButtonSampleFiles.Location = new Point(controlFlatButtonSampleFiles.Location.X - (4 * dh), controlFlatButtonSampleFiles.Location.Y);
        controlFlatButtonInnovations.Location = new Point(controlFlatButtonInnovations.Location.X - (3 * dh), controlFlatButtonInnovations.Location.Y);
        controlFlatButtonHelp.Location = new Point(controlFlatButtonHelp.Location.X - (2 * dh), controlFlatButtonHelp.Location.Y);
        controlFlatButtonHotline.Location = new Point(controlFlatButtonHotline.Location.X - (1 * dh), controlFlatButtonHotline.Location.Y);
      }
      // Any scale factor other than exactly 1.0 switches to the 48 pixel bitmaps, here and in
      // InitImageLists.
      this.UseHDPIImages = !(utilUI.DpiScale.ScaleFactor == 1.0);

      this.controlFlatButtonSampleFiles.Image = utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.examples48 : Properties.Resources.examples, SquareIconSize);
      this.controlFlatButtonInnovations.Image = utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.innovations48 : Properties.Resources.innovations, SquareIconSize);
      this.controlFlatButtonHelp.Image = utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.help48 : Properties.Resources.help, SquareIconSize);
      this.controlFlatButtonHotline.Image = utilUI.DpiScale.ScaledBitmap(this.UseHDPIImages ? Properties.Resources.hotline48 : Properties.Resources.hotline, SquareIconSize);

      posProject = controlComboBoxProject.Location;
      posProjectGroup = controlComboBoxProjectGroup.Location;
      posProjectNew = controlFlatButtonProjectNew.Location;

      // h is how far the browser height exceeds width / 2.783; the browser and footer both shrink
      // by it. With the initial 694 x 249 browser, 694 / 2.783 gives 249, so h = 0; a negative h
      // would make both taller.
      int h = this.NewsBrowser.Height - (int)((this.NewsBrowser.Width / 2.783));
      this.NewsBrowser.Height -= h;
      this.controlPanelFooter.Height -= h;
    }

    /// <summary>
    /// Grows the header and title panels by the amount the title background image is taller than
    /// the panel, and pushes the project and button row down by the same amount; it needs the image
    /// set by Init first.
    /// </summary>
    public void AdjustHeader()
    {
      int dh = this.controlPanelTitle.BackgroundImage.Height - this.controlPanelTitle.Height;
      if (dh > 0)
      {
        this.controlPanelHeader.Height += dh;
        this.controlPanelTitle.Height += dh;
        this.controlPanelProjectAndButtons.Location = new Point(this.controlPanelProjectAndButtons.Location.X, this.controlPanelProjectAndButtons.Location.Y + dh);
      }
    }

    /// <summary>
    /// One-time final sizing, guarded by isAdjusted: it centers the combo boxes against the
    /// new-project button, grows the form for two rows of thumbnails, and recenters the form on the
    /// screen.
    /// </summary>
    public void AdjustSize()
    {
      if (isAdjusted)
        return;

      // Half the height difference between button and combo box, rounded. Example: button 30 and
      // combo box 23 give 3.5 + 0.5, so offset = 4 and both saved combo positions move 4 pixels
      // down; posProjectNew is left as it is.
      int offset = (int)(((controlFlatButtonProjectNew.Height - controlComboBoxProject.Height) / 2.0) + 0.5);
      if (offset > 0)
      {
        this.posProject.Y += offset;
        this.posProjectGroup.Y += offset;
        this.controlComboBoxProjectGroup.Location = this.posProjectGroup;

        UpdateProjectVisibilityAndPosition();
      }

      if (tabPageRecentlyUsedFiles != null)
      {
        // Difference between the height the recent-files page needs (two thumbnail rows plus its
        // vertical margin and footer) and its current height; the form grows by that amount, or
        // shrinks when it is negative, and the new size becomes the minimum.
        int height = this.ThumbSize.Height * 2 + tabPageRecentlyUsedFiles.Margin.Vertical + tabPageRecentlyUsedFiles.GetFooterHeight() - tabPageRecentlyUsedFiles.Size.Height;
        this.Height += height;
        this.MinimumSize = this.Size;
      }
      this.CheckPosition();

      isAdjusted = true;
    }

    /// <summary>
    /// Centers the form on the primary screen's working area. Only the top is clamped at 0, and the
    /// form is moved and refreshed only when its position actually changes.
    /// </summary>
    private void CheckPosition()
    {
      int left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
      int top = Math.Max(0, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);

      if (left != this.Left || top != this.Top)
      {
        Left = left;
        Top = top;
        
        this.Refresh();
      }
    }

    /// <summary>
    /// Reading this property has side effects: it asks the update page, shows a message box when an
    /// update exists, and may switch to the update tab. While the form is hidden the user is asked
    /// instead; answering No clears the flag, so the property returns false and ShowPageStart will
    /// not prefer the update tab.
    /// </summary>
    public bool IsUpdateAvailable
    {
      get 
      {
        if (tabPageUpdate == null)
          return false;

        this.internetUpdateAvailable = tabPageUpdate.IsUpdateAvailable();

        if (this.internetUpdateAvailable)
        {
          if (this.IsVisible)
          {
            MessageBox.Show(this, TrtMsg.Get(TrtMsg.Group.CAD, 11403, "Ein neues Update ist verfügbar."), TrtMsg.Get(TrtMsg.Group.CAD, 7224, "Internetupdate"), MessageBoxButtons.OK);
            this.ShowPageUpdate();
          }
          else
          {
            string text = string.Format("{0}\n{1}", TrtMsg.Get(TrtMsg.Group.CAD, 11403, "Ein neues Update ist verfügbar."), TrtMsg.Get(TrtMsg.Group.CAD, 11406, "Möchten Sie es jetzt herunterladen?"));
            if (MessageBox.Show(this, text, TrtMsg.Get(TrtMsg.Group.CAD, 7224, "Internetupdate"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              this.ShowPageUpdate();
            }
            else
            {
              this.internetUpdateAvailable = false;
            }
          }
        }
        return this.internetUpdateAvailable;
      }
    }

    /// <summary>
    /// Usable without a form instance; it picks the test or live server by testPage. The status
    /// and URLs it receives are discarded.
    /// </summary>
    public static bool CheckForUpdate(string usr, string version, string branche, string module, string language, bool testPage)
    {
      Uri infoPage;
      Uri download;
      string updateServerUrl = testPage ? Properties.Resources.URL_updateServerTest : Properties.Resources.URL_updateServer;
      ControlWebClient webClient = null;
      // The branch is resolved from its name and module, and its ToString result is what gets sent
      // in the update query.
      Branche br = BrancheFactory.GetBranche(branche, module);
      int status = UserControlWelcomePageUpdate.cStatusUnknown;

      return cadUIDotNet.Settings.UserControlWelcomePageUpdate.IsUpdateAvailable(usr, version, br.ToString(), language, updateServerUrl, out status, out infoPage, out download, webClient);
    }

    public void SetHeaderText(string text)
    {
      this.Text = text;
    }

    /// <summary>
    /// Passing true only loads the news URL. Passing false hides the browser and shrinks both the
    /// footer and the form by the browser height; the true path does not restore those sizes.
    /// </summary>
    public void SetNewsBrowser(bool visible)
    {
      if (visible)
      {
        this.SetNewsUrl();
      }
      else
      {
        this.NewsBrowser.Visible = visible;

        Size footerSize = this.controlPanelFooter.ClientSize;
        footerSize.Height -= this.NewsBrowser.Height;
        this.controlPanelFooter.ClientSize = footerSize;

        this.Height -= this.NewsBrowser.Height;
      }
    }

    /// <summary>
    /// The default page is assigned before Url so the browser already has it when it navigates.
    /// </summary>
    public void SetNewsUrl()
    {
      this.SetDefaultNewsPage();

      Uri uri = ControlWebClient.MakeUri(this.Branche.GetNewsUrl(this.Language, this.UseTestPage), UriKind.RelativeOrAbsolute);
      this.NewsBrowser.Url = uri;
    }

    /// <summary>
    /// The defaultNewsPage resource is a format string: {0} receives the branch's image path for
    /// this install and version, and {1} the branch's default news URL for the language.
    /// </summary>
    public void SetDefaultNewsPage()
    {
      string path = this.Branche.GetDefaultNewsPageImage(this.InstallPathU, this.EliteVersion);
      string url = this.Branche.GetDefaultNewsUrl(this.Language);

      NewsBrowser.DefaultPage = string.Format(Properties.Resources.defaultNewsPage, path, url);
    }

    /// <summary>
    /// When the branch supplies its own help file, that file is opened only if it exists, and
    /// nothing happens otherwise; without a branch help file, the host is asked through
    /// SetOpenHelp.
    /// </summary>
    public void OpenHelp()
    {
      string path = null;
      if (this.Branche.UseCustomHelp(this.InstallPathU.TrimEnd('\\'), this.EliteVersion, ref path))
      {
        if (System.IO.File.Exists(path))
        {
          FileHelper.StartProcess(path);
        }
      }
      else
      {
        if (SetOpenHelp != null)
          SetOpenHelp(this, new DotNetCallbackArgs());
      }
    }

    public void CallClearRecentlyUsedFiles()
    {
      if (ClearRecentlyUsedFiles != null)
        ClearRecentlyUsedFiles(this, new DotNetCallbackArgs());
    }

    /// <summary>
    /// Switches tabs only when the update page was added, using the index the tab control reports
    /// for that page.
    /// </summary>
    public void ShowPageUpdate()
    {
      if (this.tabPageUpdate != null)
        this.controlTabControlWelcome.TabPageVisible = this.controlTabControlWelcome.GetPageIndex(this.tabPageUpdate);
    }

    /// <summary>
    /// Picks the first tab in this order: update when an update was found; recent files when it has
    /// items or no courses page exists; templates when they have items; otherwise courses. If none
    /// of these applies, the visible tab stays unchanged.
    /// </summary>
    public void ShowPageStart()
    {
      if (this.internetUpdateAvailable)
      {
        this.ShowPageUpdate();
      }
      else if (this.tabPageRecentlyUsedFiles != null && (this.tabPageRecentlyUsedFiles.HasItems() || this.tabPageCourses == null))
      {
        this.controlTabControlWelcome.TabPageVisible = this.controlTabControlWelcome.GetPageIndex(this.tabPageRecentlyUsedFiles);
      }
      else if (this.tabPageTemplate != null && this.tabPageTemplate.HasItems())
      {
        this.controlTabControlWelcome.TabPageVisible = this.controlTabControlWelcome.GetPageIndex(this.tabPageTemplate);
      }
      else if (this.tabPageCourses != null)
      {
        this.controlTabControlWelcome.TabPageVisible = this.controlTabControlWelcome.GetPageIndex(this.tabPageCourses);
      }
    }

    public void CenterBackgroundImage(bool center)
    {
      this.controlPanelTitle.BackgroundImageLayout = center ? ImageLayout.Center : ImageLayout.None;
    }

    /// <summary>
    /// Positions the project controls, then refills both combo boxes from the file system under
    /// preventProjectEvent so the selections made here do not open a project. The group combo has
    /// to be filled first because the project list is read from the chosen group's folder.
    /// </summary>
    private void InitProject()
    {
      this.UpdateProjectVisibilityAndPosition();

      this.preventProjectEvent = true;

      string path = this.Project.Path;
      ComboBox cb = controlComboBoxProjectGroup;
      int count = this.InsertProject(cb, path, true);

      if (!string.IsNullOrEmpty(this.Project.Group))
      {
        // Example: Path "P:\Work" and Group "Office" make the project list come from
        // "P:\Work\Office". Group is only non-empty when UseGroup is set.
        path = path + "\\" + this.Project.Group;
        cb.SelectedItem = this.Project.Group;
      }

      cb = controlComboBoxProject;
      count = this.InsertProject(cb, path, false);

      // Act is selected only if the list is not empty; if Act is not among the items, the combo
      // box selection does not change.
      if (!string.IsNullOrEmpty(this.Project.Act) && count > 0)
      {
        cb.SelectedItem = this.Project.Act;
      }

      this.preventProjectEvent = false;

      isInitialized = true;
    }

    private void UpdateMRUFiles()
    {
      if (this.tabPageRecentlyUsedFiles != null)
      {
        this.tabPageRecentlyUsedFiles.UpdateExplorerContent();
      }
    }

    private void UpdateTemplateFiles()
    {
      if (this.tabPageTemplate != null)
      {
        this.tabPageTemplate.UpdateExplorerContent();
      }
    }

    /// <summary>
    /// With groups enabled, the controls go back to their saved places. Without groups, the project
    /// combo takes the group combo's slot and the new-project button moves left by the group
    /// combo's width to close the gap.
    /// </summary>
    private void UpdateProjectVisibilityAndPosition()
    {
      if (this.Project.UseGroup())
      {
        this.controlComboBoxProject.Location = this.posProject;
        this.controlFlatButtonProjectNew.Location = this.posProjectNew;
        this.controlComboBoxProjectGroup.Visible = true;
      }
      else
      {
        this.controlComboBoxProject.Location = this.posProjectGroup;
        this.controlFlatButtonProjectNew.Location = new Point(this.posProjectNew.X - this.controlComboBoxProjectGroup.Size.Width, this.posProjectNew.Y);
        this.controlComboBoxProjectGroup.Visible = false;
      }
    }

    private void ControlFlatButtonProjectNew_Click(object sender, EventArgs e)
    {
      if (SetOpenProject != null)
      {
        this.Hide();
        // Empty project name with the new-project flag set to true.
        SetOpenProject(sender, new FormWelcomeScreen.OpenProjectCallbackArgs("", true));
      }
    }

    private void ControlFlatButtonHotline_Click(object sender, EventArgs e)
    {
      // The address comes from SetHotline through the button's Tag; an empty or missing Tag does
      // nothing.
      string address = controlFlatButtonHotline.Tag as string;
      if (!string.IsNullOrEmpty(address))
        FileHelper.StartProcess(address);
    }

    private void ControlFlatButtonSampleFiles_Click(object sender, EventArgs e)
    {
      this.PageProject_OpenSampleFiles(sender, e);
    }

    private void ControlFlatButtonHelp_Click(object sender, EventArgs e)
    {
      this.OpenHelp();
    }

    /// <summary>
    /// Shared by both combo boxes. A group change while the project combo is visible only reloads
    /// the project list. Any other change, including the group combo when the project combo is
    /// hidden, opens a project when the text differs from Act.
    /// </summary>
    private void ControlComboBoxProject_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBox cmb = sender as ComboBox;
      if (!isInitialized || this.preventProjectEvent || cmb == null)
        return;

      if (cmb == this.controlComboBoxProjectGroup && this.controlComboBoxProject.Visible)
      {
        string path = this.Project.Path;
        if (!string.IsNullOrEmpty(cmb.Text))
          path = this.Project.Path + "\\" + cmb.Text;

        this.InsertProject(this.controlComboBoxProject, path, false);
      }
      else
      {
        if (!string.Equals(this.Project.Act, cmb.Text))
        {
          string name = cmb.Text;
          // The name sent for the project combo is "group\project"; with an empty group it becomes
          // a backslash followed by the project name.
          if (cmb == this.controlComboBoxProject)
            name = this.controlComboBoxProjectGroup.Text + "\\" + name;

          this.PageProject_SetOpenProject(sender, new OpenProjectCallbackArgs(name));
        }
      }
    }

    private void PageProject_SetOpenProject(object sender, DotNetCallbackArgs args)
    {
      if (this.SetOpenProject != null)
      {
        this.Hide();
        this.SetOpenProject(sender, args);
      }
    }

    /// <summary>
    /// The form is hidden before the host opens the file and shown again when the args are not
    /// marked handled, or are handled but carry a non-zero error parameter.
    /// </summary>
    private void PageProject_SetOpenFile(object sender, DotNetCallbackArgs args)
    {
      if (this.SetOpenFile != null)
      {
        this.Hide();
        this.SetOpenFile(sender, args);

        if (!args.Handled || (args.Handled && args.GetErrTypeParam() != null && args.GetErrTypeParam().Value != 0))
          this.Show();
      }
    }

    private void PageProject_SetOpenTemplate(object sender, DotNetCallbackArgs args)
    {
      if (this.SetOpenTemplate != null)
      {
        this.Hide();
        this.SetOpenTemplate(sender, args);

        if (!args.Handled ||(args.Handled && args.GetErrTypeParam() != null && args.GetErrTypeParam().Value != 0))
          this.Show();
      }
    }

    /// <summary>
    /// Raised with empty args; the form stays hidden afterwards.
    /// </summary>
    private void PageProject_OpenSampleFiles(object sender, EventArgs e)
    {
      if (this.OpenSampleFiles != null)
      {
        this.Hide();
        this.OpenSampleFiles(sender, new DotNetCallbackArgs());
      }
    }

    public void CallDoEndCad()
    {
      if (this.DoEndCad != null)
      {
        this.DoEndCad(this, new DotNetCallbackArgs());
      }
    }

    /// <summary>
    /// Builds the file name from the translated word, the branch path and the first two characters
    /// of EliteVersion. Example: version "1400" gives year "14", so the name is
    /// "&lt;translated&gt;_&lt;branch&gt;14.pdf" with "Innovations_&lt;branch&gt;14.pdf" as the
    /// English fallback. The PDF is opened only if the resolved path exists.
    /// </summary>
    public void ControlFlatButtonInnovations_Click(object sender, EventArgs e)
    {
      string brPath = this.Branche.GetBranchePath();
      string year = EliteVersion.Substring(0, 2);
      string fileName = string.Format("{0}_{1}{2}.pdf", TrtMsg.Get(TrtMsg.Group.CAD, 10790, "Neuerungen"), brPath, year);
      string fallback = string.Format("Innovations_{0}{1}.pdf", brPath, year);
      
      string pdfPath = this.GetDocumentFromBranchPath(fileName, fallback);
      if (File.Exists(pdfPath))
      {
        FileHelper.StartProcess(pdfPath);
      }
    }

    /// <summary>
    /// Looks in InstallPathU\EliteVersion\doc\Language\branch for fileName. If that file is missing
    /// and the language is not "en", it returns the path of the fallback name in the "en" folder
    /// without checking that it exists. An empty InstallPathU gives "".
    /// </summary>
    private string GetDocumentFromBranchPath(string fileName, string fallback)
    {
      if (string.IsNullOrEmpty(this.InstallPathU))
        return "";

      string pdfPath = "";

      string brPath = this.Branche.GetBranchePath();
      pdfPath = string.Format("{0}\\{1}\\doc\\{2}\\{3}\\{4}", this.InstallPathU.TrimEnd('\\'), EliteVersion, Language, brPath, fileName);
      if (!File.Exists(pdfPath))
      {
        //fallback zu Englisch
        if (this.Language != "en")
          pdfPath = string.Format("{0}\\{1}\\doc\\en\\{2}\\{3}", InstallPathU.TrimEnd('\\'), EliteVersion, brPath, fallback);
      }
      return pdfPath;
    }

    /// <summary>
    /// Returns a path that may not exist; callers need to check it.
    /// </summary>
    public string GetTemplateReadme()
    {
      string fileName = TrtMsg.Get(TrtMsg.Group.CAD, 11646, "Projektvorlagen") + ".pdf";
      string fallback = "Project templates.pdf";

      return this.GetDocumentFromBranchPath(fileName, fallback);
    }

    /// <summary>
    /// Fills the templatePage resource with, in order, the alignment name, back color, fore color,
    /// font size in points, font family and the text. Text without anything shaped like a tag is
    /// wrapped in a paragraph, so "Hello" becomes "&lt;p&gt;Hello&lt;/p&gt;", while "a
    /// &lt;b&gt;x&lt;/b&gt;" stays as it is. Null becomes empty and is not wrapped, and if
    /// formatting throws the method returns "".
    /// </summary>
    public string TextToHtml(string text, HorizontalAlignment alignment = HorizontalAlignment.Left)
    {
      if (text == null)
        text = "";

      string html = "";
      if (!string.IsNullOrEmpty(text))
      {
        if (!Regex.IsMatch(text, "<(.|\n)*?>"))
        {
          text = string.Format("<p>{0}</p>", text);
        }
      }

      string template = Properties.Resources.templatePage;
      try
      {
        html = string.Format(template, alignment.ToString(), ColorTranslator.ToHtml(this.BackColor), ColorTranslator.ToHtml(this.ForeColor), this.Font.SizeInPoints, this.Font.FontFamily.Name, text);
      }
      catch (Exception)
      {
      }
      return html;
    }

    #region cad functions

    /// <summary>
    /// Runs on every show, so the project lists, recent files and templates are read fresh each
    /// time and the start tab is chosen again.
    /// </summary>
    private void FormWelcomeScreen_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible)
      {
        this.isVisible = true;

        this.InitProject();

        this.UpdateMRUFiles();
        this.UpdateTemplateFiles();

        this.ShowPageStart();
      }
      else
      {
        this.isVisible = false;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
    }

    /// <summary>
    /// Cancels every close request and only hides the form, keeping the instance and its pages;
    /// DisposeWelcomeScreen is the explicit way to release it.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      e.Cancel = true;
      this.isVisible = false;
      this.Hide();
    }

    /// <summary>
    /// Raises DisposeAfterHide unless a download on the update page is Active.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);

      if (this.DisposeAfterHide != null && this.DownloadStatus() != eDownloadStatus.Active)
      {
        DisposeAfterHide(this, new DotNetCallbackArgs());
      }
    }

    public void DisposeWelcomeScreen()
    {
      this.Dispose(true);
    }
    #endregion

    /// <summary>
    /// The page fields stay null until their InitPage method runs, which is why every user of
    /// tabPageRecentlyUsedFiles, tabPageUpdate, tabPageTemplate and tabPageCourses checks for null.
    /// The page's open event is routed through PageProject_SetOpenFile so the form hides and
    /// reappears around it.
    /// </summary>
    public void InitPageRecentlyUsedFiles(bool useTiles)
    {
      this.tabPageRecentlyUsedFiles = new UserControlWelcomePageRecentlyUsedFiles(this, useTiles);
      this.tabPageRecentlyUsedFiles.SetOpenFile += new DotNetCallbackEventHandler(this.PageProject_SetOpenFile);
      this.controlTabControlWelcome.AddPage(this.tabPageRecentlyUsedFiles, "CAD#5238#Zuletzt geöffnete Dateien", DockStyle.Fill);
      this.tabPageRecentlyUsedFiles.Init();
    }

    /// <summary>
    /// Without this call, DownloadStatus, GetUpdateExePath, IsUpdateAvailable and ShowPageUpdate
    /// fall back to their no-update results.
    /// </summary>
    public void InitPageUpdate()
    {
      this.tabPageUpdate = new UserControlWelcomePageUpdate(this);
      this.controlTabControlWelcome.AddPage(this.tabPageUpdate, "CAD#7224#Internetupdate", DockStyle.Fill);
    }

    public void InitPageTemplate()
    {
      this.tabPageTemplate = new UserControlWelcomePageTemplate(this, true);
      this.tabPageTemplate.SetOpenTemplate += new DotNetCallbackEventHandler(this.PageProject_SetOpenTemplate);
      this.controlTabControlWelcome.AddPage(this.tabPageTemplate, "CAD#11646#Projektvorlagen", DockStyle.Fill);
      this.tabPageTemplate.Init();
    }

    public void InitPageCourses(string header, bool useTiles)
    {
      this.tabPageCourses = new UserControlWelcomePageCourses(this, useTiles);
      this.controlTabControlWelcome.AddPage(this.tabPageCourses, header, DockStyle.Fill);
      this.tabPageCourses.Init();
    }

    public FormWelcomeScreen.ProjectData Project
    {
      get
      {
        return this.project;
      }
    }

    public string TempPath { get; set; }
    
    public string TemplatePath { get; set; }

    /// <summary>
    /// Changes visibility only; a later VisibleChanged still runs InitProject, and
    /// UpdateProjectVisibilityAndPosition sets the group combo's visibility again.
    /// </summary>
    public void SetProjectControlsVisible(bool visible)
    {
      this.controlComboBoxProject.Visible = visible;
      this.controlComboBoxProjectGroup.Visible = visible;
      this.controlFlatButtonProjectNew.Visible = visible;
    }

    public void SetHotline(string hotline)
    {
      this.controlFlatButtonHotline.Tag = hotline;
    }

    public void SetSampleFilesVisible(bool visible)
    {
      this.controlFlatButtonSampleFiles.Visible = visible;
    }

    /// <summary>
    /// When innovations is hidden, the sample-files button takes over its slot so no gap is left in
    /// the button row.
    /// </summary>
    public void SetInnovationsVisible(bool visible)
    {
      this.controlFlatButtonInnovations.Visible = visible;
      if (!visible)
        this.controlFlatButtonSampleFiles.Location = this.controlFlatButtonInnovations.Location;
    }

    /// <summary>
    /// Clears the combo box, then lists the subfolder names of projectPath. Group mode adds an
    /// empty first entry and keeps only folders without a "conf" subfolder; project mode keeps only
    /// folders that have one. The returned count includes the empty entry, and a missing or empty
    /// path leaves the list empty and returns 0.
    /// </summary>
    private int InsertProject(ComboBox comboBox, string projectPath, bool insertGroup)
    {
      if (comboBox == null || comboBox.Items == null)
        return 0;

      ComboBox.ObjectCollection items = comboBox.Items;
      if (items.Count > 0)
        items.Clear();

      if (!string.IsNullOrEmpty(projectPath) && Directory.Exists(projectPath))
      {
        string[] subDirs = System.IO.Directory.GetDirectories(projectPath);
        if (insertGroup)
          items.Add("");

        foreach (string projectSubDir in subDirs)
        {
          if ((insertGroup && !Directory.Exists(projectSubDir + "\\conf")) || (!insertGroup && Directory.Exists(projectSubDir + "\\conf")))
            items.Add(System.IO.Path.GetFileName(projectSubDir));
        }
      }

      return items.Count;
    }

    /// <summary>
    /// Owner drawing for both combo boxes: the background is filled with the box color, a selected
    /// item gets a rounded gradient highlight inset by one pixel, and the text is drawn at the
    /// top-left of the item bounds.
    /// </summary>
    private void ControlComboBox_DrawItem(object sender, DrawItemEventArgs e)
    {
      if (e.Index < 0)
        return;

      ComboBox cb = sender as ComboBox;

      using (SolidBrush sb = new SolidBrush(cb.BackColor))
      {
        e.Graphics.FillRectangle(sb, e.Bounds);
      }

      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        Rectangle rect = e.Bounds;
        rect.Inflate(-1, -1);
        using (LinearGradientBrush brush = utilUI.Brushes.HighlightBrush(rect, utilUI.Colors.evnedexRed, Color.Transparent))
        {
          utilUI.Draw.RoundFilledRect(e.Graphics, utilUI.Colors.evnedexRed, brush, rect, 3, false);
        }
      }
      else
      {
        using (SolidBrush sb = new SolidBrush(cb.BackColor))
        {
          e.Graphics.FillRectangle(sb, e.Bounds);
        }
      }

      using (SolidBrush sb = new SolidBrush(cb.ForeColor))
      {
        e.Graphics.DrawString(cb.Items[e.Index].ToString(), e.Font, sb, new Point(e.Bounds.X, e.Bounds.Y));
      }
    }

    /// <summary>
    /// Maps the text after the last dot, lowercased, to a tile or icon index. Example: "Plan.DWG"
    /// gives ".dwg" and so ImageDwg or IconDwg; "data.tar.gz" gives ".gz" and a name with no dot
    /// returns the unknown image.
    /// </summary>
    public int GetThumbnailFromExtension(string filename, bool tile)
    {
      int image = tile ? ImageUnknown : IconUnknown;

      int pos = filename.LastIndexOf(".");
      if (pos < 0)
        return image;

      string ext = filename.Substring(pos).ToLower();

      if (ext.CompareTo(".d") == 0)
        image = tile ? ImageElite : IconElite;
      else if (ext.CompareTo(".pdf") == 0)
        image = tile ? ImagePdf : IconPdf;
      else if (ext.CompareTo(".dxf") == 0)
        image = tile ? ImageDxf : IconDxf;
      else if (ext.CompareTo(".dwg") == 0)
        image = tile ? ImageDwg : IconDwg;
      else if (ext.CompareTo(".ifc") == 0)
        image = tile ? ImageIfc : IconIfc;
      else if (ext.CompareTo(".svg") == 0)
        image = tile ? ImageVector : IconVector;
      else if (ext.CompareTo(".jpg") == 0 || ext.CompareTo(".png") == 0 || ext.CompareTo(".bmp") == 0 || ext.CompareTo(".tif") == 0)
        image = tile ? ImagePixel : IconPixel;
      else if (ext.CompareTo(".step") == 0 || ext.CompareTo(".stp") == 0 ||
          ext.CompareTo(".x_t") == 0 || ext.CompareTo(".x_b") == 0 ||
          ext.CompareTo(".igs") == 0 || ext.CompareTo(".sat") == 0 ||
          ext.CompareTo(".model") == 0 || ext.CompareTo(".catpart") == 0 ||
          ext.CompareTo(".3ds") == 0 || ext.CompareTo(".iam") == 0 ||
          ext.CompareTo(".ipt") == 0 || ext.CompareTo(".prt") == 0 ||
          ext.CompareTo(".sldprt") == 0 || ext.CompareTo(".mi") == 0 ||
          ext.CompareTo(".vda") == 0 || ext.CompareTo(".ili") == 0 ||
          ext.CompareTo(".shp") == 0 || ext.CompareTo(".ipt") == 0
          )
        image = tile ? ImageInterfaces : IconInterfaces;
      else if (ext.CompareTo(".skp") == 0)
        image = tile ? ImageSketchup : IconSketchup;
      return image;
    }

    /// <summary>
    /// Holds the projects root folder, the group and the active project; Set is the only way to
    /// change them.
    /// </summary>
    public class ProjectData
    {
      private string path;
      private string group;
      private string act;
      private bool useGroup;

      public string Path
      {
        get
        {
          return this.path;
        }
      }

      /// <summary>
      /// Returns an empty string whenever groups are disabled, whatever group was stored, so
      /// callers can append it without checking UseGroup.
      /// </summary>
      public string Group
      {
        get
        {
          if (useGroup)
            return this.group;
          else
            return "";
        }
      }

      public string Act
      {
        get
        {
          return this.act;
        }
      }

      public bool UseGroup()
      {
        return this.useGroup;
      }

      public ProjectData()
      {
      }

      public void Set(string path, string group, string act, bool useGroup)
      {
        // Trailing backslashes are removed so callers can join parts with a single "\\"; for
        // example "P:\Work\\" becomes "P:\Work".
        this.path = path.TrimEnd('\\');
        this.group = group;
        this.act = act;
        this.useGroup = useGroup;
      }
    }

    /// <summary>
    /// Rounds to the nearest integer; with scaleFactor 0.5, 801 becomes (int)(400.5 + 0.5) = 401.
    /// </summary>
    private int ScaleValue(int value)
    {
      return (int)((value * this.scaleFactor) + 0.5);
    }

    public class OpenProjectCallbackArgs : DotNetCallbackArgs
    {
      public OpenProjectCallbackArgs(string name, bool newProject = false)
      {
        // The third argument is 256, the same value GetEncoding returns when the Unicode flag is
        // off.
        this.AddParam(new DotNetCallbackArgsParamString("ProjectName", name, 256));
        this.AddParam(new DotNetCallbackArgsParamBool("NewProject", newProject));
      }
    }

    public class OpenFileCallbackArgs : DotNetCallbackArgs
    {
      public OpenFileCallbackArgs(string name, ushort encoding)
      {
        // The encoding argument is passed through as the third argument of the string parameter,
        // as a value like the one GetEncoding returns.
        this.AddParam(new DotNetCallbackArgsParamString("FileName", name, encoding));
      }
    }

    public class OpenTemplateCallbackArgs : DotNetCallbackArgs
    {
      public OpenTemplateCallbackArgs(string name, ushort encoding)
      {
        this.AddParam(new DotNetCallbackArgsParamString("Template", name, encoding));
      }
    }

    /// <summary>
    /// Carries a file name that is fixed when the args are created.
    /// </summary>
    public class ProcessFileEventArgs : EventArgs
    {
      public string FileName { get; }

      public ProcessFileEventArgs(string name)
      {
        this.FileName = name;
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Disposes the component container, which owns the tooltip and the tab control, before the
    /// base form disposes itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree: a header with a title panel and the project and button row, a
    /// filled content panel holding the tab control, and a footer holding the news browser. Many
    /// sizes and positions set here are only starting values that AdjustControls, Init,
    /// AdjustHeader and AdjustSize change at runtime, and the tab control starts with
    /// TabPageVisible set to -1.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      controlPanelHeader = new utilUIDotNet.Controls.ControlPanel();
      controlPanelTitle = new utilUIDotNet.Controls.ControlPanel();
      controlPanelProjectAndButtons = new utilUIDotNet.Controls.ControlPanel();
      controlFlatButtonHelp = new utilUIDotNet.Controls.ControlFlatButton();
      controlFlatButtonProjectNew = new utilUIDotNet.Controls.ControlFlatButton();
      controlComboBoxProject = new ComboBox();
      controlFlatButtonSampleFiles = new utilUIDotNet.Controls.ControlFlatButton();
      controlFlatButtonHotline = new utilUIDotNet.Controls.ControlFlatButton();
      controlFlatButtonInnovations = new utilUIDotNet.Controls.ControlFlatButton();
      controlComboBoxProjectGroup = new ComboBox();
      controlPanelContent = new utilUIDotNet.Controls.ControlPanel();
      controlTabControlWelcome = new TabControlWelcomeScreen(components);
      controlPanelFooter = new utilUIDotNet.Controls.ControlPanel();
      NewsBrowser = new utilUIDotNet.UserControls.UserControlWebBrowser();
      controlTip = new ToolTip(components);
      controlPanelHeader.SuspendLayout();
      controlPanelProjectAndButtons.SuspendLayout();
      controlPanelContent.SuspendLayout();
      controlPanelFooter.SuspendLayout();
      SuspendLayout();

      controlPanelHeader.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlPanelHeader.BorderColor = System.Drawing.Color.Transparent;
      controlPanelHeader.BorderStyle = utilUIDotNet.Controls.BorderStyle.Bottom;
      controlPanelHeader.Controls.Add(controlPanelTitle);
      controlPanelHeader.Controls.Add(controlPanelProjectAndButtons);
      controlPanelHeader.Dock = DockStyle.Top;
      controlPanelHeader.ForeColor = Color.Black;
      controlPanelHeader.Location = new Point(0, 0);
      controlPanelHeader.Margin=new Padding(0);
      controlPanelHeader.Name = "controlPanelHeader";

      controlPanelHeader.Size = new Size(702, 139);

      controlPanelHeader.TabIndex = 4;
      controlPanelTitle.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlPanelTitle.BorderColor = System.Drawing.Color.Empty;
      controlPanelTitle.BorderStyle = utilUIDotNet.Controls.BorderStyle.None;
      controlPanelTitle.Dock = DockStyle.Top;
      controlPanelTitle.Location = new System.Drawing.Point(0, 0);
      controlPanelTitle.Name = "controlPanelTitle";

      controlPanelTitle.Size = new System.Drawing.Size(702, 103);

      controlPanelTitle.TabIndex = 24;
      controlPanelProjectAndButtons.BorderColor = System.Drawing.Color.Empty;
      controlPanelProjectAndButtons.BorderStyle = utilUIDotNet.Controls.BorderStyle.None;
      controlPanelProjectAndButtons.Controls.Add(controlFlatButtonHelp);
      controlPanelProjectAndButtons.Controls.Add(controlFlatButtonProjectNew);
      controlPanelProjectAndButtons.Controls.Add(controlComboBoxProject);
      controlPanelProjectAndButtons.Controls.Add(controlFlatButtonSampleFiles);
      controlPanelProjectAndButtons.Controls.Add(controlFlatButtonHotline);
      controlPanelProjectAndButtons.Controls.Add(controlFlatButtonInnovations);
      controlPanelProjectAndButtons.Controls.Add(controlComboBoxProjectGroup);
      controlPanelProjectAndButtons.Location = new Point(0, 103);
      controlPanelProjectAndButtons.Margin=new Padding(3, 2, 3, 2);
      controlPanelProjectAndButtons.Name = "controlPanelProjectAndButtons";

      controlPanelProjectAndButtons.Size = new Size(702, 36);

      controlPanelProjectAndButtons.TabIndex = 51;
      controlFlatButtonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      controlFlatButtonHelp.BackColor = Color.Transparent;
      controlFlatButtonHelp.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.NotChecked;
      controlFlatButtonHelp.ForeColor = Color.Gainsboro;
      controlFlatButtonHelp.HorizontalOffset = 0;
      controlFlatButtonHelp.Image = null;
      controlFlatButtonHelp.Location = new Point(644, 6);
      controlFlatButtonHelp.Name = "controlFlatButtonHelp";

      controlFlatButtonHelp.Size = new Size(24, 24);

      controlFlatButtonHelp.TabIndex = 56;
      controlFlatButtonHelp.TextAlign = HorizontalAlignment.Center;
      controlFlatButtonHelp.TransparentColor = Color.Empty;
      controlFlatButtonHelp.Click += new EventHandler(ControlFlatButtonHelp_Click);

      controlFlatButtonProjectNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      controlFlatButtonProjectNew.BackColor = utilUI.Colors.evnedexRed;
      controlFlatButtonProjectNew.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.NotChecked;
      controlFlatButtonProjectNew.ForeColor = Color.Gainsboro;
      controlFlatButtonProjectNew.HorizontalOffset = 0;
      controlFlatButtonProjectNew.Image = null;
      controlFlatButtonProjectNew.Location = new Point(416, 6);
      controlFlatButtonProjectNew.Name = "controlFlatButtonProjectNew";
      controlFlatButtonProjectNew.Text = "AR#976#Neues Projekt erstellen";

      controlFlatButtonProjectNew.Size = new Size(142, 24);

      controlFlatButtonProjectNew.TabIndex = 53;
      controlFlatButtonProjectNew.TransparentColor = Color.Empty;
      controlFlatButtonProjectNew.Click += new EventHandler(ControlFlatButtonProjectNew_Click);
      controlComboBoxProject.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlComboBoxProject.DrawMode = DrawMode.OwnerDrawFixed;
      controlComboBoxProject.DropDownStyle = ComboBoxStyle.DropDownList;
      controlComboBoxProject.FlatStyle = FlatStyle.Flat;
      controlComboBoxProject.ForeColor = Color.Gainsboro;
      controlComboBoxProject.FormattingEnabled = true;
      controlComboBoxProject.Location = new Point(171, 6);
      controlComboBoxProject.Name = "controlComboBoxProject";

      controlComboBoxProject.Size = new Size(240, 24);

      controlComboBoxProject.TabIndex = 52;
      controlComboBoxProject.DrawItem += new DrawItemEventHandler(ControlComboBox_DrawItem);
      controlComboBoxProject.SelectedIndexChanged += new EventHandler(ControlComboBoxProject_SelectedIndexChanged);
      controlFlatButtonSampleFiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      controlFlatButtonSampleFiles.BackColor = Color.Transparent;
      controlFlatButtonSampleFiles.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.NotChecked;
      controlFlatButtonSampleFiles.ForeColor = Color.Gainsboro;
      controlFlatButtonSampleFiles.HorizontalOffset = 0;
      controlFlatButtonSampleFiles.Image = null;
      controlFlatButtonSampleFiles.Location = new Point(588, 6);
      controlFlatButtonSampleFiles.Name = "controlFlatButtonSampleFiles";

      controlFlatButtonSampleFiles.Size = new Size(24, 24);

      controlFlatButtonSampleFiles.TabIndex = 54;
      controlFlatButtonSampleFiles.TextAlign = HorizontalAlignment.Center;
      controlFlatButtonSampleFiles.TransparentColor = Color.Empty;
      controlFlatButtonSampleFiles.Click += new EventHandler(ControlFlatButtonSampleFiles_Click);
      controlFlatButtonHotline.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      controlFlatButtonHotline.BackColor = Color.Transparent;
      controlFlatButtonHotline.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.NotChecked;
      controlFlatButtonHotline.ForeColor = Color.Gainsboro;
      controlFlatButtonHotline.HorizontalOffset = 0;
      controlFlatButtonHotline.Image = null;
      controlFlatButtonHotline.Location = new Point(672, 6);
      controlFlatButtonHotline.Name = "controlFlatButtonHotline";

      controlFlatButtonHotline.Size = new Size(24, 24);

      controlFlatButtonHotline.TabIndex = 57;
      controlFlatButtonHotline.TextAlign = HorizontalAlignment.Center;
      controlFlatButtonHotline.TransparentColor = Color.Empty;
      controlFlatButtonHotline.Click += new EventHandler(ControlFlatButtonHotline_Click);
      controlFlatButtonInnovations.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      controlFlatButtonInnovations.BackColor = Color.Transparent;
      controlFlatButtonInnovations.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.NotChecked;
      controlFlatButtonInnovations.ForeColor = Color.Gainsboro;
      controlFlatButtonInnovations.HorizontalOffset = 0;
      controlFlatButtonInnovations.Image = null;
      controlFlatButtonInnovations.Location = new Point(616, 6);
      controlFlatButtonInnovations.Name = "controlFlatButtonInnovations";

      controlFlatButtonInnovations.Size = new Size(24, 24);

      controlFlatButtonInnovations.TabIndex = 55;
      controlFlatButtonInnovations.TextAlign = HorizontalAlignment.Center;
      controlFlatButtonInnovations.TransparentColor = Color.Empty;
      controlFlatButtonInnovations.Click += new EventHandler(ControlFlatButtonInnovations_Click);
      controlComboBoxProjectGroup.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlComboBoxProjectGroup.DrawMode = DrawMode.OwnerDrawFixed;
      controlComboBoxProjectGroup.DropDownStyle = ComboBoxStyle.DropDownList;
      controlComboBoxProjectGroup.FlatStyle = FlatStyle.Flat;
      controlComboBoxProjectGroup.ForeColor = Color.Gainsboro;
      controlComboBoxProjectGroup.FormattingEnabled = true;
      controlComboBoxProjectGroup.Location = new Point(6, 6);
      controlComboBoxProjectGroup.Name = "controlComboBoxProjectGroup";

      controlComboBoxProjectGroup.Size = new Size(160, 24);

      controlComboBoxProjectGroup.TabIndex = 51;
      controlComboBoxProjectGroup.DrawItem += new DrawItemEventHandler(ControlComboBox_DrawItem);
      controlComboBoxProjectGroup.SelectedIndexChanged += new EventHandler(ControlComboBoxProject_SelectedIndexChanged);
      controlPanelContent.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlPanelContent.BorderColor = System.Drawing.Color.Transparent;
      controlPanelContent.BorderStyle = utilUIDotNet.Controls.BorderStyle.Bottom;
      controlPanelContent.Controls.Add(controlTabControlWelcome);
      controlPanelContent.Dock = DockStyle.Fill;
      controlPanelContent.ForeColor = Color.Black;
      controlPanelContent.Location = new Point(0, 139);
      controlPanelContent.Margin=new Padding(0);
      controlPanelContent.Name = "controlPanelContent";
      controlPanelContent.Padding = new Padding(3, 0, 3, 0);

      controlPanelContent.Size = new Size(702, 277);

      controlPanelContent.TabIndex = 3;

      controlTabControlWelcome.Dock = DockStyle.Fill;
      controlTabControlWelcome.Font = new Font("Segoe UI", 9F);
      controlTabControlWelcome.ForeColor = Color.Gainsboro;
      controlTabControlWelcome.Location = new Point(3, 0);
      controlTabControlWelcome.Margin=new Padding(3, 2, 3, 2);
      controlTabControlWelcome.Name = "controlTabControlWelcome";
      controlTabControlWelcome.SelectedIndex = 0;

      controlTabControlWelcome.Size = new Size(696, 277);

      controlTabControlWelcome.SizeMode = TabSizeMode.Fixed;
      controlTabControlWelcome.TabIndex = 44;
      controlTabControlWelcome.TabPageVisible = -1;
      controlPanelFooter.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
      controlPanelFooter.BorderColor = System.Drawing.Color.Empty;
      controlPanelFooter.BorderStyle = utilUIDotNet.Controls.BorderStyle.None;
      controlPanelFooter.Controls.Add(NewsBrowser);
      controlPanelFooter.Dock = DockStyle.Bottom;
      controlPanelFooter.Location = new Point(0, 416);
      controlPanelFooter.Margin=new Padding(3, 2, 3, 2);
      controlPanelFooter.Name = "controlPanelFooter";

      controlPanelFooter.Size = new Size(702, 254);

      controlPanelFooter.TabIndex = 0;
      NewsBrowser.AllowDrop = true;
      NewsBrowser.AllowNavigation = false;
      NewsBrowser.AllowWebBrowserDrop = false;
      NewsBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      NewsBrowser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      NewsBrowser.Font = new Font("Segoe UI", 9F);
      NewsBrowser.IsWebBrowserContextMenuEnabled = false;
      NewsBrowser.Location = new Point(4, 0);
      NewsBrowser.Margin = new Padding(0);
      NewsBrowser.Name = "NewsBrowser";
      NewsBrowser.ScriptErrorsSuppressed = true;
      NewsBrowser.ScrollBarsEnabled = false;

      NewsBrowser.Size = new Size(694, 249);

      NewsBrowser.TabIndex = 44;
      NewsBrowser.TimeOut = 10000;
      NewsBrowser.WebBrowserShortcutsEnabled = false;

      AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = System.Drawing.Color.FromArgb(40, 40, 40);

      ClientSize = new Size(702, 670);

      Controls.Add(controlPanelContent);
      Controls.Add(controlPanelHeader);
      Controls.Add(controlPanelFooter);

      DoubleBuffered = true;
      ForeColor = Color.Gainsboro;
      Location = new Point(0, 0);
      Margin=new Padding(5, 8, 5, 8);
      MaximizeBox = false;
      Name = "FormWelcomeScreen";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "CAD#10302#Willkommen bei ELITECAD!";
      VisibleChanged += new EventHandler(FormWelcomeScreen_VisibleChanged);
      controlPanelHeader.ResumeLayout(false);
      controlPanelProjectAndButtons.ResumeLayout(false);
      controlPanelContent.ResumeLayout(false);
      controlPanelFooter.ResumeLayout(false);
      ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private utilUIDotNet.Controls.ControlPanel controlPanelContent;
    private utilUIDotNet.Controls.ControlPanel controlPanelHeader;
    private utilUIDotNet.Controls.ControlPanel controlPanelFooter;
    private utilUIDotNet.Controls.ControlPanel controlPanelTitle;
    /// <summary>
    /// Holds the pages added by the InitPage methods; ShowPageStart and ShowPageUpdate choose the
    /// visible one through TabPageVisible.
    /// </summary>
    private TabControlWelcomeScreen controlTabControlWelcome;
    /// <summary>
    /// Its height is fixed to a ratio of its width in AdjustControls, and SetNewsBrowser can remove
    /// it from the layout.
    /// </summary>
    private utilUIDotNet.UserControls.UserControlWebBrowser NewsBrowser;
    private utilUIDotNet.Controls.ControlPanel controlPanelProjectAndButtons;
    private utilUIDotNet.Controls.ControlFlatButton controlFlatButtonHelp;
    private utilUIDotNet.Controls.ControlFlatButton controlFlatButtonProjectNew;
    private ComboBox controlComboBoxProject;
    private utilUIDotNet.Controls.ControlFlatButton controlFlatButtonSampleFiles;
    private utilUIDotNet.Controls.ControlFlatButton controlFlatButtonHotline;
    private utilUIDotNet.Controls.ControlFlatButton controlFlatButtonInnovations;
    private ComboBox controlComboBoxProjectGroup;
    private ToolTip controlTip;
    #endregion
  }
}
