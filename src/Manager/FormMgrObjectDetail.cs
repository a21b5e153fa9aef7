/*
 * Hosts a manager detail view with three parts: a top split pane that has no controls of its own
 * and is exposed by its window handle, a property tree below it, and combo boxes above for view
 * depth, view type and named depth parameters. User choices and the save, delete and global-toggle
 * buttons become callback argument objects, each carrying one named value, and are passed to the
 * base Callback. The global depth name is shown in its combo item with a translated suffix
 * appended, and globalViewDepthIndex remembers which item carries that suffix. Every add, delete,
 * select and clear therefore has to keep that index in step with the list. The State setter
 * changes the editing controls under the isInGlobalCallback flag, so its own change to the
 * checkbox sends no callback.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using utilUIDotNet.Util;
using utilUIDotNet;
 
using CutilDotNet.Util;
using CutilDotNet.Translation;
 
namespace cadUIDotNet.Manager
{
  public class FormMgrObjectDetail : FormMgrBase
  {
    #region Variablen

    /// <summary>
    /// Read only when the form becomes visible: storeAble shows or hides the whole name, save and
    /// delete panel, and deleteAble shows or hides the delete button.
    /// </summary>
    private bool storeAble;
    private bool deleteAble;

    private ResourceImageList imageList;
    private System.Drawing.Image imgDepthGlobal;
    private System.Drawing.Image imgDepthLocal;
    /// <summary>
    /// Current editing mode; assign it through State so that the controls follow.
    /// </summary>
    private eState mgrState;
    /// <summary>
    /// True while the State setter writes the toggle's Checked value, so
    /// buttonDepthIsGlobal_CheckedChanged does not report a change the code made itself.
    /// </summary>
    private bool isInGlobalCallback;
    /// <summary>
    /// Bare name of the global depth, kept non-null by the constructor and the setter; the combo
    /// item shows it with globalTextPart appended.
    /// </summary>
    private string globalViewDepthName;
    /// <summary>
    /// Suffix made of a space and the translated global text; it marks the global item in the name
    /// combo.
    /// </summary>
    private string globalTextPart;
    /// <summary>
    /// Position of the combo item that carries the suffix, or -1 when no item is marked.
    /// </summary>
    private int globalViewDepthIndex;

    #endregion Variablen

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel panelControlDepth;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private UserControlElementTreeMgrProperty userControlElementTreeMgrProperty1;
    private System.Windows.Forms.Panel panelControlDepthLoad;
    private utilUIDotNet.Controls.ControlLabel controlLabelDarstellungsName;
    private utilUIDotNet.UserControls.UserControlComboBox userControlComboBoxDarstellungsName;
    private System.Windows.Forms.Panel panelControlType;
    private utilUIDotNet.Controls.ControlLabel controlLabelDarstellungsTiefe;
    private utilUIDotNet.UserControls.UserControlComboBox userControlComboBoxDarstellungsTiefe;
    private utilUIDotNet.Controls.ControlLabel controlLabelAnsichtsTyp;
    private utilUIDotNet.UserControls.UserControlComboBox userControlComboBoxAnsichtsTyp;
    private System.Windows.Forms.Panel panelBorder;
    private System.Windows.Forms.CheckBox buttonDepthIsGlobal;
    private utilUIDotNet.Controls.ControlButton buttonDepthSave;
    private utilUIDotNet.Controls.ControlButton buttonDepthDelete;

    #endregion

    #region Properties

    public UserControlElementTree Tree
    {
      get
      {
        return userControlElementTreeMgrProperty1;
      }
    }

    public IntPtr GraphicWindowHandle
    {
      get
      {
        // Reading Handle creates the pane's window if it does not exist yet.
        return this.splitContainer1.Panel1.Handle;
      }
    }

    protected override CreateParams CreateParams
    {
      get
      {
        // Starts from the base parameters but replaces the style and the extended style wholesale
        // with fixed values, so any bits the base set are dropped.
        CreateParams cp = base.CreateParams;

        cp.Style = 1174405120;
        cp.ExStyle = 65536;

        return cp;
      }
    }

    public bool StoreAble
    {
      get { return storeAble; }
      set { storeAble = value; }
    }

    public bool DeleteAble
    {
      get { return deleteAble; }
      set { deleteAble = value; }
    }

    public eState State
    {
      get
      {
        return this.mgrState;
      }
      set
      {
        this.mgrState = value;

        // The guard is set before the Checked writes below and cleared at the end, so the
        // CheckedChanged handler does not echo the change as a callback.
        isInGlobalCallback = true;

        // globale Darstellungstiefen dürfen nicht änderbar sein...
        if (this.mgrState == FormMgrObjectDetail.eState.Global)
        {
          this.buttonDepthSave.Enabled = false;
          this.buttonDepthDelete.Enabled = false;
          // Unchecked stands for global, because the click handler reports UsingGlobal as the
          // negation of Checked.
          this.buttonDepthIsGlobal.Checked = false;
          this.buttonDepthIsGlobal.Image = this.imgDepthGlobal;
          this.userControlComboBoxDarstellungsTiefe.Enabled = false;
          this.userControlComboBoxDarstellungsName.Enabled = false;
        }

        else
        {
          this.buttonDepthSave.Enabled = true;
          this.buttonDepthDelete.Enabled = true;
          this.buttonDepthIsGlobal.Checked = true;
          this.buttonDepthIsGlobal.Image = this.imgDepthLocal;
          this.userControlComboBoxDarstellungsTiefe.Enabled = true;
          this.userControlComboBoxDarstellungsName.Enabled = true;
        }

        // wird hier nicht gebraucht...
        this.buttonDepthIsGlobal.Visible = (this.mgrState != FormMgrObjectDetail.eState.Define);

        isInGlobalCallback = false;
      }
    }

    public string GlobalViewDepthName
    {
      get
      { 
        return this.globalViewDepthName; 
      }

      set
      { 
        // Null becomes an empty name. SetGlobalItem runs even when the name is unchanged, so an
        // item added after the name was set still gets marked.
        if (value == null)
          this.globalViewDepthName = "";
        else if (this.globalViewDepthName != value)
          this.globalViewDepthName = value;

        this.SetGlobalItem();
      }
    }

    public bool IsGlobalViewDepthSelected
    {
      get
      {
        int index;

        index = userControlComboBoxDarstellungsName.SelectedIndex;

        // False when nothing is selected, even though both values can be -1, and false when a
        // different item is selected.
        return (index > (-1)) && (index == this.globalViewDepthIndex);
      }
    }
    #endregion Properties

    #region Methoden
    #region Konstruktor/Destruktor

    public FormMgrObjectDetail()
    {
      // Must run first, because every later step touches controls that it creates.
      InitializeComponent();

      this.globalViewDepthIndex = -1;
      this.globalViewDepthName = "";
      // Built before any item is added, so ViewDepthNameAdd and SetGlobalItem already have the
      // suffix.
      this.globalTextPart = " " + TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 6704, "(Global)");

      this.AddElement(userControlElementTreeMgrProperty1);

      // Replaces the LevelShifting value of 18 set in InitializeComponent with 0.
      userControlElementTreeMgrProperty1.LevelShifting = 0;

      this.panelControlDepthLoad.Visible = false;
      this.panelControlDepth.Visible = true;
      this.panelControlType.Visible = true;

      // The isVisible flag, false here, keeps the visibility handler and the size callbacks idle.
      this.isVisible = false;

      Bitmap imgTmp;
      this.imageList = utilUIDotNet.utilUI.ResourceImageList;

      // Scales the 150-pixel distance through DpiScale.ScaledValue instead of using the fixed
      // designer value.
      this.splitContainer1.SplitterDistance = utilUIDotNet.utilUI.DpiScale.ScaledValue(150);

      // If a bitmap is missing, the button keeps the null image it was given in
      // InitializeComponent.
      imgTmp = imageList.GetBitmap("store_16_", utilUIDotNet.utilUI.Colors.TransparencyImage);

      if (imgTmp != null)
      {
        this.buttonDepthSave.Image = imgTmp;
      }

      this.buttonDepthSave.TooltipText = TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2012, "Speichern");

      // Löschen
      imgTmp = imageList.GetBitmap("del_16_", utilUIDotNet.utilUI.Colors.TransparencyImage);

      if (imgTmp != null)
      {
        this.buttonDepthDelete.Image = imgTmp;
      }

      this.buttonDepthDelete.TooltipText = TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2176, "Löschen");

      // globaler Status
      imgTmp = imageList.GetBitmap("lock_close_16_", utilUIDotNet.utilUI.Colors.TransparencyImage);

      if (imgTmp != null)
      {
        // Both lock images must be loaded before State is assigned below, because the setter puts
        // one of them on the toggle; a missing bitmap leaves the field null.
        this.imgDepthGlobal = imgTmp;
      }

      // lokaler Status
      imgTmp = imageList.GetBitmap("lock_open_16_", utilUIDotNet.utilUI.Colors.TransparencyImage);

      if (imgTmp != null)
      {
        this.imgDepthLocal = imgTmp;
      }

      // Runs the setter with the guard on, so the initial Checked = true sends no callback.
      this.State = FormMgrObjectDetail.eState.Default;

      this.storeAble = true;
      this.deleteAble = true;
    }
    #endregion Konstruktor/Destruktor

    #region Sonstige Methoden

    public override void ResetOnVisibleChanged(bool visible)
    {
      // Each time the form becomes visible, the tree's splitter is moved back to 0 before the base
      // handling runs.
      if((visible==true)&&(this.userControlElementTreeMgrProperty1.SplitterPosition !=0))
        this.userControlElementTreeMgrProperty1.SplitterPosition = 0;
      

      base.ResetOnVisibleChanged(visible);
    }

    public void CommitValues()
    {
      this.userControlElementTreeMgrProperty1.CommitValues();
    }

    /// <summary>
    /// A name counts as global if it equals the marked item with its suffix, or the bare global
    /// name; null or empty is never global. With the suffix " (Global)" and B marked, both "B" and
    /// "B (Global)" return true.
    /// </summary>
    private bool DepthViewIsGlobal(string depthViewName)
    {
      bool result;

      result = false;

      if ((depthViewName != null) && (depthViewName.Length > 0))
      {
        if (this.globalViewDepthIndex > -1)
        {
          // The index is not range-checked here; this relies on the add, delete and clear methods
          // keeping it inside the list.
          if ((string)this.userControlComboBoxDarstellungsName.Items[this.globalViewDepthIndex] == depthViewName)
            result = true;
        }

        if (result == false)
        {
          if (depthViewName == this.globalViewDepthName)
            result = true;
        }

      }

      return result;
    }

    /// <summary>
    /// Moves the suffix to the item that matches globalViewDepthName. Example with suffix "
    /// (Global)": items are A and "B (Global)" at index 1, and the name is now A. "B (Global)"
    /// differs from "A (Global)", so the suffix is cut off, the item becomes B and the index drops
    /// to -1. IndexOf("A") then gives 0, and that item becomes "A (Global)". If no item matches,
    /// none is marked.
    /// </summary>
    private void SetGlobalItem()
    {
      int index;
      string name;
      string nameOld;

      index = -1;
      name = "";
      nameOld = "";

      if (this.globalViewDepthName == null)
        this.globalViewDepthName = "";

      // The text that the marked item should carry.
      name = this.globalViewDepthName + this.globalTextPart;

      // An index past the list is reset, so the access below stays in range.
      if (this.globalViewDepthIndex >= this.userControlComboBoxDarstellungsName.Items.Count)
        this.globalViewDepthIndex = -1;

      if (this.globalViewDepthIndex > -1)
      {
        nameOld = (string)this.userControlComboBoxDarstellungsName.Items[this.globalViewDepthIndex];

        // An unchanged name leaves both the item and the index as they are, so repeated calls
        // change nothing.
        if (name != nameOld)
        {
          index = nameOld.LastIndexOf(this.globalTextPart);

          if (index > 0)
            this.userControlComboBoxDarstellungsName.Items[this.globalViewDepthIndex] = nameOld.Substring(0, index);

          this.globalViewDepthIndex = -1;
        }
      }

      if ((this.globalViewDepthIndex == -1) && (this.globalViewDepthName.Length > 0))
      {
        // The lookup uses the bare name, so it finds only an item that does not carry the suffix
        // yet.
        this.globalViewDepthIndex = this.userControlComboBoxDarstellungsName.Items.IndexOf(this.globalViewDepthName);

        if (this.globalViewDepthIndex > -1)
          this.userControlComboBoxDarstellungsName.Items[this.globalViewDepthIndex] = name;
      }
    }
    #endregion Sonstige Methoden
    #endregion Methoden

    private void userControlComboBoxDarstellungsTiefe_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A cleared selection (-1) sends nothing.
      if (this.userControlComboBoxDarstellungsTiefe.SelectedIndex > -1)
      {
        this.Callback(new FormMgrObjectDetail.ViewDepthChangedEventArgs(userControlElementTreeMgrProperty1, this.userControlComboBoxDarstellungsTiefe.Text));
      }
    }

    /// <summary>
    /// Appends an entry. With isDefault it selects the new last entry, which can raise the
    /// SelectedIndexChanged handler and so send a view-depth callback.
    /// </summary>
    public void ViewDepthAdd(string text, bool isDefault)
    {
      this.userControlComboBoxDarstellungsTiefe.Items.Add(text);

      if (isDefault == true)
        this.userControlComboBoxDarstellungsTiefe.SelectedIndex = this.userControlComboBoxDarstellungsTiefe.Items.Count - 1;
    }

    public void ViewDepthClear()
    {
      this.userControlComboBoxDarstellungsTiefe.Items.Clear();
    }

    private void userControlComboBoxAnsichtsTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.userControlComboBoxAnsichtsTyp.SelectedIndex > -1)
      {
        this.Callback(new FormMgrObjectDetail.ViewTypeChangedEventArgs(userControlElementTreeMgrProperty1, this.userControlComboBoxAnsichtsTyp.Text));
      }
    }

    /// <summary>
    /// Same pattern as ViewDepthAdd, applied to the view type list.
    /// </summary>
    public void ViewTypeAdd(string text, bool isDefault)
    {
      this.userControlComboBoxAnsichtsTyp.Items.Add(text);

      if (isDefault == true)
        this.userControlComboBoxAnsichtsTyp.SelectedIndex = this.userControlComboBoxAnsichtsTyp.Items.Count - 1;
    }

    public void ViewTypeClear()
    {
      this.userControlComboBoxAnsichtsTyp.Items.Clear();
    }

    private void userControlComboBoxDarstellungsName_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A global entry, marked or bare, is reported by its bare name, so the suffix never reaches
      // the callback.
      if (this.DepthViewIsGlobal(this.userControlComboBoxDarstellungsName.Text) == true)
        this.Callback(new FormMgrObjectDetail.DepthNameChangedEventArgs(userControlElementTreeMgrProperty1, this.globalViewDepthName));
      else
        this.Callback(new FormMgrObjectDetail.DepthNameChangedEventArgs(userControlElementTreeMgrProperty1, this.userControlComboBoxDarstellungsName.Text));
    }

    /// <summary>
    /// Skips null and duplicates, and also counts an entry already marked with the suffix as a
    /// duplicate. Adding the global name marks it at once: adding B while the global name is B
    /// turns the new item into "B (Global)".
    /// </summary>
    public void ViewDepthNameAdd(string text)
    {
      if (text == null)
        return;

      if ((this.userControlComboBoxDarstellungsName.Items.Contains(text) == false) && (this.userControlComboBoxDarstellungsName.Items.Contains(text + this.globalTextPart) == false))
      {
        this.userControlComboBoxDarstellungsName.Items.Add(text);

        if (text.Length > 0)
        {
          if (this.globalViewDepthName != null)
          {
            if (text == this.globalViewDepthName)
              this.SetGlobalItem();
          }
        }
      }
    }

    public void ViewDepthNameDelete(string text)
    {
      if ((text != null) && (text.Length > 0))
      {
        int index;

        index = -1;

        // The global entry is stored with the suffix, so the lookup must use the suffixed text.
        if (this.DepthViewIsGlobal(text) == true)
          text = text + this.globalTextPart;

        index = this.userControlComboBoxDarstellungsName.Items.IndexOf(text);

        if (index > -1)
        {
          this.userControlComboBoxDarstellungsName.Items.RemoveAt(index);

          // The marked item moves up with the items after the removed one; removed, it is no longer marked.
          if (index == this.globalViewDepthIndex)
            this.globalViewDepthIndex = -1;
          else if (index < this.globalViewDepthIndex)
            this.globalViewDepthIndex--;
        }
      }
    }

    /// <summary>
    /// Selects the item for a name, appending the suffix for the global one. When nothing matches,
    /// the selection becomes -1 and the text, suffix included if it was appended, is written into
    /// the edit field instead.
    /// </summary>
    public void ViewDepthNameSelect(string text)
    {
      int index;

      index = -1;

      if (this.DepthViewIsGlobal(text) == true)
        text = text + this.globalTextPart;

      index = this.userControlComboBoxDarstellungsName.Items.IndexOf(text);

      this.userControlComboBoxDarstellungsName.SelectedIndex = index;

      if (index == -1)
        this.userControlComboBoxDarstellungsName.Text = text;
    }

    public void ViewDepthNameClear()
    {
      this.userControlComboBoxDarstellungsName.Items.Clear();
      // Reset together with the list, because any old index would point past the empty list.
      this.globalViewDepthIndex = -1;
    }

    #region Events

    private void FormMgrObjectDetail_Shown(object sender, EventArgs e)
    {
      // evtl. vorhandene Werte übersetzen
      TrtMsg.Translate(this);
    }

    private void FormMgrObjectDetail_VisibleChanged(object sender, EventArgs e)
    {
      // Panels hidden here for empty lists are never shown again by code in this class; only the
      // constructor sets them visible.
      if (this.isVisible == true)
      {
        if (this.userControlComboBoxDarstellungsTiefe.Items.Count == 0)
          this.panelControlDepth.Visible = false;

        if (this.userControlComboBoxAnsichtsTyp.Items.Count == 0)
          this.panelControlType.Visible = false;

        this.panelControlDepthLoad.Visible = this.storeAble;
        this.buttonDepthDelete.Visible = this.deleteAble;
        
        this.splitContainer1.Refresh();
      }
    }
    #endregion Events

    private void splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
    {
      if (this.isVisible == true)
      {
        // Reports the whole split container's size, not the pane's size, and only while isVisible
        // is true.
        this.Callback(new FormMgrBase.FormSizeChangedEventArgs(this.userControlElementTreeMgrProperty1, this.splitContainer1.Width, this.splitContainer1.Height));
      }
    }

    private void splitContainer1_Panel1_Resize(object sender, EventArgs e)
    {
      if (this.isVisible == true)
      {
        // Same report as for splitter moves, so both paths hand the callback the same data.
        this.Callback(new FormMgrBase.FormSizeChangedEventArgs(this.userControlElementTreeMgrProperty1, this.splitContainer1.Width, this.splitContainer1.Height));
      }
    }

    /// <summary>
    /// Save flow: an empty name shows a message and returns focus to the name box. A global name
    /// needs a yes and is saved under its bare name. An existing non-global name needs confirmation
    /// before it is overwritten. A new name is saved without asking.
    /// </summary>
    private void buttonDepthSave_Click(object sender, EventArgs e)
    {
      if (this.userControlComboBoxDarstellungsName.Text.Length > 0)
      {
        bool doSave;
        string saveName;
        string message;
        int pos;

        doSave = true;
        saveName = this.userControlComboBoxDarstellungsName.Text;
        // Looked up on the displayed text, so a typed name that equals a list item counts as
        // existing.
        pos = this.userControlComboBoxDarstellungsName.Items.IndexOf(saveName);

        if (this.DepthViewIsGlobal(saveName) == true)
        {
          message = TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 10247, "Wollen Sie die globalen Darstellungstiefen ändern?");

          if (System.Windows.Forms.DialogResult.Yes == MessageControl.ShowYesNo(message, TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2012, "Speichern")))
            saveName = this.globalViewDepthName;
          else
            doSave = false;
        }

        else if (pos > -1)
        {
          message = TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 10213, "Ein Parameter mit diesem Namen ist schon vorhanden.\nWollen Sie diesen ersetzen?");

          if (System.Windows.Forms.DialogResult.No == MessageControl.ShowYesNo(message, TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2012, "Speichern")))
            doSave = false;
        }

        if (doSave == true)
        {
          this.Callback(new FormMgrObjectDetail.DepthNameSaveEventArgs(userControlElementTreeMgrProperty1, saveName));
        }
      }

      else
      {
        MessageControl.ShowInformation(TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 991, "Ungültiger Name!"), TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2012, "Speichern"));

        // Puts the user back in the name box to enter a valid name.
        this.userControlComboBoxDarstellungsName.Capture = true;
        this.userControlComboBoxDarstellungsName.Focus();
        this.userControlComboBoxDarstellungsName.Select();
      }
    }

    private void buttonDepthDelete_Click(object sender, EventArgs e)
    {
      // Needs both text and a selected item, so a typed name that is not selected from the list
      // sends nothing.
      if ((this.userControlComboBoxDarstellungsName.Text.Length > 0) && (this.userControlComboBoxDarstellungsName.SelectedIndex > -1))
      {
        string deleteName;

        deleteName = this.userControlComboBoxDarstellungsName.Text;

        if (this.DepthViewIsGlobal(deleteName) == true)
        {
          string message;

          message = TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 10248, "Wollen Sie die globalen Darstellungstiefen löschen?");

          if (System.Windows.Forms.DialogResult.Yes == MessageControl.ShowYesNo(message, TrtMsg.Get(TrtMsg.Group.cadUIDotNet, 2176, "Löschen")))
            deleteName = this.globalViewDepthName;
          else
            deleteName = "";
        }

        // An empty name here means the user declined the global prompt.
        if (deleteName.Length > 0)
        {
          this.Callback(new FormMgrObjectDetail.DepthNameDeleteEventArgs(userControlElementTreeMgrProperty1, deleteName));
        }
      }
    }

    private void buttonDepthIsGlobal_CheckedChanged(object sender, EventArgs e)
    {
      // UsingGlobal is the negation of Checked, which matches the State setter leaving the button
      // unchecked for Global.
      if (this.isInGlobalCallback == false)
        this.Callback(new FormMgrObjectDetail.DepthStateChangedEventArgs(userControlElementTreeMgrProperty1, !this.buttonDepthIsGlobal.Checked));
    }

    #region Code

    /// <summary> 
    /// Clean up all used resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Child components are disposed only on an explicit Dispose, not from the finalizer path.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the source code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.panelControlDepth = new System.Windows.Forms.Panel();
            this.buttonDepthIsGlobal = new System.Windows.Forms.CheckBox();
            this.controlLabelDarstellungsTiefe = new utilUIDotNet.Controls.ControlLabel();
            this.userControlComboBoxDarstellungsTiefe = new utilUIDotNet.UserControls.UserControlComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.userControlElementTreeMgrProperty1 = new UserControlElementTreeMgrProperty();
            this.panelControlDepthLoad = new System.Windows.Forms.Panel();
            this.buttonDepthDelete = new utilUIDotNet.Controls.ControlButton();
            this.buttonDepthSave = new utilUIDotNet.Controls.ControlButton();
            this.controlLabelDarstellungsName = new utilUIDotNet.Controls.ControlLabel();
            this.userControlComboBoxDarstellungsName = new utilUIDotNet.UserControls.UserControlComboBox();
            this.panelControlType = new System.Windows.Forms.Panel();
            this.controlLabelAnsichtsTyp = new utilUIDotNet.Controls.ControlLabel();
            this.userControlComboBoxAnsichtsTyp = new utilUIDotNet.UserControls.UserControlComboBox();
            this.panelBorder = new System.Windows.Forms.Panel();
            this.panelControlDepth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelControlDepthLoad.SuspendLayout();
            this.panelControlType.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControlDepth
            // 
            this.panelControlDepth.Controls.Add(this.buttonDepthIsGlobal);
            this.panelControlDepth.Controls.Add(this.controlLabelDarstellungsTiefe);
            this.panelControlDepth.Controls.Add(this.userControlComboBoxDarstellungsTiefe);
            this.panelControlDepth.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelControlDepth.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlDepth.Location = new System.Drawing.Point(0, 62);
            this.panelControlDepth.Name = "panelControlDepth";
            this.panelControlDepth.Size = new System.Drawing.Size(420, 27);
            this.panelControlDepth.TabIndex = 10;
            // 
            // buttonDepthIsGlobal
            // 
            this.buttonDepthIsGlobal.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDepthIsGlobal.Location = new System.Drawing.Point(330, 0);
            this.buttonDepthIsGlobal.Name = "buttonDepthIsGlobal";
            this.buttonDepthIsGlobal.Size = new System.Drawing.Size(29, 27);
            this.buttonDepthIsGlobal.TabIndex = 8;
            this.buttonDepthIsGlobal.UseVisualStyleBackColor = true;
            this.buttonDepthIsGlobal.CheckedChanged += new System.EventHandler(this.buttonDepthIsGlobal_CheckedChanged);
            // 
            // controlLabelDarstellungsTiefe
            // 
            this.controlLabelDarstellungsTiefe.AllowDrop = true;
            this.controlLabelDarstellungsTiefe.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlLabelDarstellungsTiefe.Location = new System.Drawing.Point(14, 4);
            this.controlLabelDarstellungsTiefe.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.controlLabelDarstellungsTiefe.Name = "controlLabelDarstellungsTiefe";
            this.controlLabelDarstellungsTiefe.Size = new System.Drawing.Size(117, 18);
            this.controlLabelDarstellungsTiefe.Style = utilUIDotNet.Controls.ControlLabelStyle.Default;
            this.controlLabelDarstellungsTiefe.TabIndex = 7;
            this.controlLabelDarstellungsTiefe.Text = "CAD#10069#Darstellungstiefe:";
            this.controlLabelDarstellungsTiefe.TooltipText = "";
            this.controlLabelDarstellungsTiefe.WordWrap = true;
            // 
            // userControlComboBoxDarstellungsTiefe
            // 
            this.userControlComboBoxDarstellungsTiefe.AllowDrop = true;
            this.userControlComboBoxDarstellungsTiefe.DropDownHeight = 106;
            this.userControlComboBoxDarstellungsTiefe.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControlComboBoxDarstellungsTiefe.Location = new System.Drawing.Point(134, 2);
            this.userControlComboBoxDarstellungsTiefe.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.userControlComboBoxDarstellungsTiefe.Name = "userControlComboBoxDarstellungsTiefe";
            this.userControlComboBoxDarstellungsTiefe.ReadOnly = false;
            this.userControlComboBoxDarstellungsTiefe.SelectedIndex = -1;
            this.userControlComboBoxDarstellungsTiefe.Size = new System.Drawing.Size(190, 23);
            this.userControlComboBoxDarstellungsTiefe.TabIndex = 3;
            this.userControlComboBoxDarstellungsTiefe.SelectedIndexChanged += new System.EventHandler(this.userControlComboBoxDarstellungsTiefe_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 121);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Resize += new System.EventHandler(this.splitContainer1_Panel1_Resize);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.userControlElementTreeMgrProperty1);
            this.splitContainer1.Size = new System.Drawing.Size(420, 396);
            this.splitContainer1.SplitterDistance = 150;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 3;
            this.splitContainer1.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer1_SplitterMoving);
            // 
            // userControlElementTreeMgrProperty1
            // 
            this.userControlElementTreeMgrProperty1.AllowDrop = true;
            this.userControlElementTreeMgrProperty1.AutoHeight = false;
            this.userControlElementTreeMgrProperty1.AutoSize = true;
            this.userControlElementTreeMgrProperty1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.userControlElementTreeMgrProperty1.ContextMenuStripCount = 2;
            this.userControlElementTreeMgrProperty1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlElementTreeMgrProperty1.EnabledTree = false;
            this.userControlElementTreeMgrProperty1.ExtendStateClosedArrowImageIndex = 0;
            this.userControlElementTreeMgrProperty1.ExtendStateOpenArrowImageIndex = 0;
            this.userControlElementTreeMgrProperty1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControlElementTreeMgrProperty1.LevelShifting = 18;
            this.userControlElementTreeMgrProperty1.Location = new System.Drawing.Point(0, 0);
            this.userControlElementTreeMgrProperty1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.userControlElementTreeMgrProperty1.MultiSelect = false;
            this.userControlElementTreeMgrProperty1.Name = "userControlElementTreeMgrProperty1";
            this.userControlElementTreeMgrProperty1.Size = new System.Drawing.Size(416, 240);
            this.userControlElementTreeMgrProperty1.SplitterPosition = 0;
            this.userControlElementTreeMgrProperty1.TabIndex = 5;
            this.userControlElementTreeMgrProperty1.UpdateStyle = false;
            this.userControlElementTreeMgrProperty1.Updating = false;
            this.userControlElementTreeMgrProperty1.Version = ((uint)(0u));
            // 
            // panelControlDepthLoad
            // 
            this.panelControlDepthLoad.Controls.Add(this.buttonDepthDelete);
            this.panelControlDepthLoad.Controls.Add(this.buttonDepthSave);
            this.panelControlDepthLoad.Controls.Add(this.controlLabelDarstellungsName);
            this.panelControlDepthLoad.Controls.Add(this.userControlComboBoxDarstellungsName);
            this.panelControlDepthLoad.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlDepthLoad.Location = new System.Drawing.Point(0, 25);
            this.panelControlDepthLoad.Name = "panelControlDepthLoad";
            this.panelControlDepthLoad.Size = new System.Drawing.Size(420, 37);
            this.panelControlDepthLoad.TabIndex = 9;
            // 
            // buttonDepthDelete
            // 
            this.buttonDepthDelete.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Flat;
            this.buttonDepthDelete.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonDepthDelete.Image = null;
            this.buttonDepthDelete.Label = "";
            this.buttonDepthDelete.Location = new System.Drawing.Point(363, 3);
            this.buttonDepthDelete.Name = "buttonDepthDelete";
            this.buttonDepthDelete.Size = new System.Drawing.Size(29, 27);
            this.buttonDepthDelete.TabIndex = 12;
            this.buttonDepthDelete.TooltipText = "";
            this.buttonDepthDelete.UseVisualStyleBackColor = true;
            this.buttonDepthDelete.Click += new System.EventHandler(this.buttonDepthDelete_Click);
            // 
            // buttonDepthSave
            // 
            this.buttonDepthSave.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Flat;
            this.buttonDepthSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonDepthSave.Image = null;
            this.buttonDepthSave.Label = "";
            this.buttonDepthSave.Location = new System.Drawing.Point(330, 3);
            this.buttonDepthSave.Name = "buttonDepthSave";
            this.buttonDepthSave.Size = new System.Drawing.Size(29, 27);
            this.buttonDepthSave.TabIndex = 11;
            this.buttonDepthSave.TooltipText = "";
            this.buttonDepthSave.UseVisualStyleBackColor = true;
            this.buttonDepthSave.Click += new System.EventHandler(this.buttonDepthSave_Click);
            // 
            // controlLabelDarstellungsName
            // 
            this.controlLabelDarstellungsName.AllowDrop = true;
            this.controlLabelDarstellungsName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlLabelDarstellungsName.Location = new System.Drawing.Point(14, 7);
            this.controlLabelDarstellungsName.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.controlLabelDarstellungsName.Name = "controlLabelDarstellungsName";
            this.controlLabelDarstellungsName.Size = new System.Drawing.Size(117, 18);
            this.controlLabelDarstellungsName.Style = utilUIDotNet.Controls.ControlLabelStyle.Default;
            this.controlLabelDarstellungsName.TabIndex = 8;
            this.controlLabelDarstellungsName.Text = "CAD#2251#Parametername:";
            this.controlLabelDarstellungsName.TooltipText = "";
            this.controlLabelDarstellungsName.WordWrap = true;
            // 
            // userControlComboBoxDarstellungsName
            // 
            this.userControlComboBoxDarstellungsName.AllowDrop = true;
            this.userControlComboBoxDarstellungsName.DropDownHeight = 106;
            this.userControlComboBoxDarstellungsName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControlComboBoxDarstellungsName.Location = new System.Drawing.Point(134, 5);
            this.userControlComboBoxDarstellungsName.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.userControlComboBoxDarstellungsName.Name = "userControlComboBoxDarstellungsName";
            this.userControlComboBoxDarstellungsName.ReadOnly = false;
            this.userControlComboBoxDarstellungsName.SelectedIndex = -1;
            this.userControlComboBoxDarstellungsName.Size = new System.Drawing.Size(190, 23);
            this.userControlComboBoxDarstellungsName.TabIndex = 1;
            this.userControlComboBoxDarstellungsName.SelectedIndexChanged += new System.EventHandler(this.userControlComboBoxDarstellungsName_SelectedIndexChanged);
            // 
            // panelControlType
            // 
            this.panelControlType.Controls.Add(this.controlLabelAnsichtsTyp);
            this.panelControlType.Controls.Add(this.userControlComboBoxAnsichtsTyp);
            this.panelControlType.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelControlType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlType.Location = new System.Drawing.Point(0, 89);
            this.panelControlType.Name = "panelControlType";
            this.panelControlType.Size = new System.Drawing.Size(420, 27);
            this.panelControlType.TabIndex = 11;
            // 
            // controlLabelAnsichtsTyp
            // 
            this.controlLabelAnsichtsTyp.AllowDrop = true;
            this.controlLabelAnsichtsTyp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlLabelAnsichtsTyp.Location = new System.Drawing.Point(14, 4);
            this.controlLabelAnsichtsTyp.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.controlLabelAnsichtsTyp.Name = "controlLabelAnsichtsTyp";
            this.controlLabelAnsichtsTyp.Size = new System.Drawing.Size(117, 18);
            this.controlLabelAnsichtsTyp.Style = utilUIDotNet.Controls.ControlLabelStyle.Default;
            this.controlLabelAnsichtsTyp.TabIndex = 6;
            this.controlLabelAnsichtsTyp.Text = "CAD#10070#Ansichtstyp:";
            this.controlLabelAnsichtsTyp.TooltipText = "";
            this.controlLabelAnsichtsTyp.WordWrap = true;
            // 
            // userControlComboBoxAnsichtsTyp
            // 
            this.userControlComboBoxAnsichtsTyp.AllowDrop = true;
            this.userControlComboBoxAnsichtsTyp.DropDownHeight = 106;
            this.userControlComboBoxAnsichtsTyp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControlComboBoxAnsichtsTyp.Location = new System.Drawing.Point(134, 2);
            this.userControlComboBoxAnsichtsTyp.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.userControlComboBoxAnsichtsTyp.Name = "userControlComboBoxAnsichtsTyp";
            this.userControlComboBoxAnsichtsTyp.ReadOnly = false;
            this.userControlComboBoxAnsichtsTyp.SelectedIndex = -1;
            this.userControlComboBoxAnsichtsTyp.Size = new System.Drawing.Size(190, 23);
            this.userControlComboBoxAnsichtsTyp.TabIndex = 4;
            this.userControlComboBoxAnsichtsTyp.SelectedIndexChanged += new System.EventHandler(this.userControlComboBoxAnsichtsTyp_SelectedIndexChanged);
            // 
            // panelBorder
            // 
            this.panelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBorder.Location = new System.Drawing.Point(0, 116);
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.Size = new System.Drawing.Size(420, 5);
            this.panelBorder.TabIndex = 12;
            // 
            // FormMgrObjectDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(420, 517);
            this.ControlBox = true;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelBorder);
            this.Controls.Add(this.panelControlType);
            this.Controls.Add(this.panelControlDepth);
            this.Controls.Add(this.panelControlDepthLoad);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "FormMgrObjectDetail";
            this.Shown += new System.EventHandler(this.FormMgrObjectDetail_Shown);
            this.VisibleChanged += new System.EventHandler(this.FormMgrObjectDetail_VisibleChanged);
            this.Controls.SetChildIndex(this.panelControlDepthLoad, 0);
            this.Controls.SetChildIndex(this.panelControlDepth, 0);
            this.Controls.SetChildIndex(this.panelControlType, 0);
            this.Controls.SetChildIndex(this.panelBorder, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.panelControlDepth.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelControlDepthLoad.ResumeLayout(false);
            this.panelControlType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

    #region Callback-EventArgs
    /// <summary>
    /// Each argument class below wraps the tree control and one named parameter. This one carries
    /// the chosen depth text under ViewDepth.
    /// </summary>
    public class ViewDepthChangedEventArgs : ElementCallbackArgs
    {
      public ViewDepthChangedEventArgs(UserControlElement element, string viewdepth)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamString("ViewDepth", viewdepth, 256));
      }
    }

    public class ViewTypeChangedEventArgs : ElementCallbackArgs
    {
      public ViewTypeChangedEventArgs(UserControlElement element, string viewtype)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamString("ViewType", viewtype, 256));
      }
    }

    /// <summary>
    /// UsingGlobal is true when the toggle was left unchecked.
    /// </summary>
    public class DepthStateChangedEventArgs : ElementCallbackArgs
    {
      public DepthStateChangedEventArgs(UserControlElement element, bool usingGlobal)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamBool("UsingGlobal", usingGlobal));
      }
    }

    public class DepthNameChangedEventArgs : ElementCallbackArgs
    {
      public DepthNameChangedEventArgs(UserControlElement element, string depthName)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamString("DepthName", depthName, 256));
      }
    }

    /// <summary>
    /// SaveName is the bare global name when a global entry was confirmed, and otherwise the typed
    /// text.
    /// </summary>
    public class DepthNameSaveEventArgs : ElementCallbackArgs
    {
      public DepthNameSaveEventArgs(UserControlElement element, string saveName)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamString("SaveName", saveName, 256));
      }
    }

    /// <summary>
    /// DeleteName is the bare global name after a confirmed global delete, and otherwise the
    /// selected item's text.
    /// </summary>
    public class DepthNameDeleteEventArgs : ElementCallbackArgs
    {
      public DepthNameDeleteEventArgs(UserControlElement element, string deleteName)
        : base(element)
      {
        this.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamString("DeleteName", deleteName, 256));
      }
    }
    #endregion Callback-EventArgs

    #region Enums
    /// <summary>
    /// Global disables saving, deleting and both depth combos. Default and Define enable them, and
    /// Define also hides the global toggle.
    /// </summary>
    public enum eState
    {
      Default = 0,
      Global = 1,
      Define = 2
    }
    #endregion Enums
  }
}
