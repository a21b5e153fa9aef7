/*
 * Provides a borderless, semi-transparent Windows Forms panel for entering a point relative to a
 * reference point, as cartesian deltas, as distance and angle, as an arc along a circle, or as a
 * bottom/top height, plus up to four caller-defined fields. Its state is propList, an ordered list
 * of UserControlProperty editors whose list positions are fixed by the Prop* constants. ShowMode
 * decides which editors are active and added to Controls, and UpdateForm then lays them out and
 * sizes the window. The host pushes the live cursor in through UpdateContent, which fills unlocked
 * fields; when the user edits a field and leaves it, UpdateOtherValues solves the remaining fields
 * from the edited and locked ones. Keystrokes in the editors switch fields, modes and tab order,
 * and results go back to the host through the Callback* events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using utilUIDotNet;
using utilUIDotNet.Util;
using utilUIDotNet.Controls;
using utilUIDotNet.Forms;
using CutilDotNet.Util;
using CutilDotNet.Types;
using CutilDotNet.Helper;
using CutilDotNet.Translation;

namespace cadUIDotNet.InputAssistant
{
	/// <summary>
	/// Keeps two kinds of state: layout flags that decide which editors show and how the window is
	/// sized, and the geometric context (reference point, circle center, radius, sweep direction)
	/// that the Calc* methods read together with the current editor values.
	/// </summary>
	public class FormInputAssistant : FormBase
	{
		#region Constants

		/// <summary>
		/// Indices into propList; CreatePropertyList builds the editors in exactly this order, so
		/// each constant is both a list index and the editor's TabIndex.
		/// </summary>
		private const int PropX = 0;
		private const int PropY = 1;
		private const int PropZ = 2;
		private const int PropDist = 3;
		private const int PropAngle = 4;
		private const int PropBottomTop = 5;
		private const int PropInfo = 6;
		private const int PropLast = 6;
		/// <summary>
		/// Worked numbers: PropLast is 6, so UserPropCount is 4 and PropCount is 6 + 4 + 2 - 1 =
		/// 11, giving the seven built-in editors at 0 to 6 and user0 to user3 at 7 to 10.
		/// </summary>
		private const int UserPropCount = PropLast - 2;
		private const int PropCount = PropLast + UserPropCount + 2 - 1;

		#endregion

		#region Fields

		/// <summary>
		/// When false, a FixedState change skips enabling the fields, relayout and showing the OK
		/// button.
		/// </summary>
		private bool interactive;
		private bool showCaption;
		private string caption;
		/// <summary>
		/// Pixel height of the caption in the current font, recomputed by the Caption and Font
		/// setters and read through CaptionHeight.
		/// </summary>
		private int captionHeight;
		private int topSpace;
		private int frameSize;
		private ShowMode showMode;
		/// <summary>
		/// Mode to return to when FixedState goes false; filled when the z key or the separator key
		/// switches a 2D mode to Cartesian3D, ShowMode.None when nothing is pending.
		/// </summary>
		private ShowMode oldShowMode;
		private List<UserControlProperty> propList;
		/// <summary>
		/// Holds the same editor objects that sit at the end of propList, so user index 0 here is
		/// propList entry 7.
		/// </summary>
		private List<UserControlProperty> userPropList;
		private bool showPropCaptions;
		private bool fixedState;
		private bool showLocked;
		private bool locksDisabled;
		private int decPlaces;
		private string angleUnit;
		private UInt16 surveyorType;
		private double epsilon;
		private Point3DF ptRef;
		private Point3DF ptCenter;
		private double radius;
		/// <summary>
		/// 0 means undecided; the sign selects the sweep direction used by GetAngleDiff and the arc
		/// calculators, and magnitude 2 marks a sweep past 90 degrees, as tracked in UpdateContent.
		/// </summary>
		private Int16 circleDir;
		private double origBottomTop;
		/// <summary>
		/// 1 restricts editing to the distance field, -1 marks that the user has moved on from it,
		/// 0 is the normal state.
		/// </summary>
		private int onlyDistEnabled;
		/// <summary>
		/// 0 turns separator-as-tab off; above 0 the list separator key acts as forward tab, and 2
		/// also accepts the numpad decimal key when the separator is a comma.
		/// </summary>
		private UInt16 useListSepAsTab;
		private bool autoUpdate;
		private bool autoZ;
		/// <summary>
		/// Editor that last lost focus; LastEditField reports its name and RestoreEditing hands
		/// editing back to it.
		/// </summary>
		private UserControlProperty lastTextBoxValueLostFocus;
		/// <summary>
		/// Set in TextBoxValueKeyDown when the separator key is consumed as a tab, so the KeyPress
		/// that follows is swallowed and the character never reaches the text box.
		/// </summary>
		private bool suppressKeyPressEvent;
		private System.ComponentModel.IContainer components = null;
		private ControlFlatButton buttonOptions;
		private ControlFlatButton buttonOK;

		#endregion

		#region Events

		public event DotNetCallbackEventHandler CallbackFix;
		public event DotNetCallbackEventHandler CallbackValuesChanged;
		public event DotNetCallbackEventHandler CallbackConfirmed;
		public event DotNetCallbackEventHandler CallbackCircleDirChanged;
		public event DotNetCallbackEventHandler CallbackCalculate;

		#endregion

		#region Properties

		/// <summary>
		/// The caption is measured only when it actually changes; its height feeds
		/// PropertiesStartHeight, so the layout follows a new caption only after the next
		/// UpdateForm.
		/// </summary>
		public string Caption
		{
			get { return caption; }
			set
			{
				if (this.caption != value)
				{
					caption = value;
					using (Graphics G = this.CreateGraphics())
					{
						captionHeight = G.MeasureString(caption, this.Font).ToSize().Height;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 while the caption is hidden, so a hidden caption takes no vertical space even
		/// though its height stays cached.
		/// </summary>
		public int CaptionHeight
		{
			get
			{
				if (ShowCaption)
					return captionHeight;
				return 0;
			}
		}

		/// <summary>
		/// Hides the Form's Font so a font change also refreshes the cached caption height; the
		/// editors pick up the new font on the next UpdatePropertyList.
		/// </summary>
		public new Font Font
		{
			get { return base.Font; }
			set
			{
				if (object.ReferenceEquals(base.Font, value) == false)
				{
					base.Font = value;
					using (Graphics G = CreateGraphics())
					{
						captionHeight = G.MeasureString(caption, base.Font).ToSize().Height;
					}
				}
			}
		}

		/// <summary>
		/// Only stores the flag; callers need UpdateForm afterwards for the changed start height
		/// and size to take effect.
		/// </summary>
		public bool ShowCaption
		{
			get { return showCaption; }
			set
			{
				if (showCaption != value)
				{
					showCaption = value;
				}
			}
		}

		public bool ShowPropertyCaptions
		{
			get { return showPropCaptions; }
			set
			{
				if (showPropCaptions != value)
				{
					showPropCaptions = value;
					foreach (UserControlProperty prop in propList)
						prop.ShowCaption = value;
					UpdateForm();
				}
			}
		}

		/// <summary>
		/// User fields are deactivated first, so any mode change hides all caller-defined fields
		/// until SetUserProperty activates them again.
		/// </summary>
		public ShowMode ShowMode
		{
			get { return showMode; }
			set
			{
				if (showMode != value)
				{
					showMode = value;
					DeactivateUserProperties();
					UpdatePropertyList();
					UpdateForm();
				}
			}
		}

		public ShowMode OldShowMode
		{
			get { return oldShowMode; }
			set { oldShowMode = value; }
		}

		public bool IsInteractive
		{
			get { return interactive; }
			set { interactive = value; }
		}

		/// <summary>
		/// Leaving the fixed state restores a mode that was switched to Cartesian3D by the z key or
		/// separator key and clears the pending mode, so the next automatic switch records a fresh
		/// one.
		/// </summary>
		public bool FixedState
		{
			get { return fixedState; }
			set
			{
				if (fixedState != value)
				{
					if ((!value) && (OldShowMode != ShowMode.None))
					{
						ShowMode = OldShowMode;
						OldShowMode = ShowMode.None;
					}
					// A leftover -1 is reset to 0; the OnlyDistEnabled setter runs
					// EnableProperties here while fixedState still holds its previous value.
					if (OnlyDistEnabled == -1)
						OnlyDistEnabled = 0;
					fixedState = value;
					// Entering the fixed state makes every field editable (or only distance when
					// OnlyDistEnabled is 1), focuses the first, shows the OK button and grows the
					// window for it through UpdateForm.
					if (interactive)
					{
						EnableProperties(value);
						UpdateForm();
						this.buttonOK.Visible = value;
					}
				}
			}
		}

		public bool LocksDisabled
		{
			get { return locksDisabled; }
			set
			{
				if (locksDisabled != value)
				{
					locksDisabled = value;
					UpdateLockedButtons();
				}
			}
		}

		/// <summary>
		/// The angle editor is skipped, so its precision is not driven by this value.
		/// </summary>
		public int DecPlaces
		{
			get { return decPlaces; }
			set
			{
				if (decPlaces != value)
				{
					decPlaces = value;
					foreach (UserControlProperty prop in propList)
						if (propList.IndexOf(prop) != PropAngle)
							prop.DecPlaces = value;
				}
			}
		}

		public string AngleUnit
		{
			get { return angleUnit; }
			set
			{
				if (angleUnit != value)
				{
					angleUnit = value;
					// Only the angle editor gets the unit; user fields flagged as angles receive
					// it in SetUserProperty.
					if (propList.Count > PropAngle)
						propList[PropAngle].RealValueUnit = value;
				}
			}
		}

		public UInt16 SurveyorType
		{
			get { return surveyorType; }
			set
			{
				if (surveyorType != value)
				{
					// Icons are rebuilt only when the value crosses between zero and nonzero,
					// since every nonzero value selects the same set; with a nonzero type the x
					// field shows the y icons and the y field the x icons, while each keeps its
					// own texts.
					if ((surveyorType == 0 && value != 0) || (surveyorType != 0 && value == 0))
					{
						if (propList.Count > PropX)
						{
							propList[PropX].ClearPropertyModes();
							if (value == 0)
							{
								propList[PropX].AddPropertyMode("property_icons_xrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10012, "X-Koord (rel)"));
								propList[PropX].AddPropertyMode("property_icons_xabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10013, "X-Koord (abs)"));
							}
							else
							{
								propList[PropX].AddPropertyMode("property_icons_yrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10012, "X-Koord (rel)"));
								propList[PropX].AddPropertyMode("property_icons_yabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10013, "X-Koord (abs)"));
							}
						}
						if (propList.Count > PropY)
						{
							propList[PropY].ClearPropertyModes();
							if (value == 0)
							{
								propList[PropY].AddPropertyMode("property_icons_yrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10014, "Y-Koord (rel)"));
								propList[PropY].AddPropertyMode("property_icons_yabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10015, "Y-Koord (abs)"));
							}
							else
							{
								propList[PropY].AddPropertyMode("property_icons_xrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10014, "Y-Koord (rel)"));
								propList[PropY].AddPropertyMode("property_icons_xabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10015, "Y-Koord (abs)"));
							}
						}
					}
					surveyorType = value;
				}
			}
		}

		public double Epsilon
		{
			get { return epsilon; }
			set { epsilon = value; }
		}

		/// <summary>
		/// Each component goes into the matching editor's RealValueDelta, so the x, y and z editors
		/// always carry the current reference point.
		/// </summary>
		public Point3DF ReferencePoint
		{
			get { return ptRef; }
			set
			{
				if (ptRef.Equals(value) == false)
				{
					ptRef = value;
					if (propList.Count > PropX)
						propList[PropX].RealValueDelta = value.X;
					if (propList.Count > PropY)
						propList[PropY].RealValueDelta = value.Y;
					if (propList.Count > PropZ)
						propList[PropZ].RealValueDelta = value.Z;
				}
			}
		}

		public Point3DF CenterPoint
		{
			get { return ptCenter; }
			set { ptCenter = value; }
		}

		public double Radius
		{
			get { return radius; }
			set { radius = value; }
		}

		/// <summary>
		/// The callback fires only when the sign group changes, with 0 counted as non-negative: 0
		/// to 1 or 2 to 1 stays silent, while 1 to -1 or 0 to -2 raises CallbackCircleDirChanged.
		/// </summary>
		public Int16 CircleDir
		{
			get { return circleDir; }
			set
			{
				bool wasNonNegative = (circleDir >= 0);
				circleDir = value;
				if ((wasNonNegative && circleDir < 0) || ((!wasNonNegative) && circleDir >= 0))
				{
					// Drehrichtung hat sich verändert
					if (CallbackCircleDirChanged != null)
						CallbackCircleDirChanged(this, new DotNetCallbackArgs());
				}
			}
		}

		/// <summary>
		/// Pushed into the bottom/top editor's RealValueDelta, just as ReferencePoint feeds the
		/// coordinate editors.
		/// </summary>
		public double OriginalBottomTop
		{
			get { return origBottomTop; }
			set
			{
				if (origBottomTop != value)
				{
					origBottomTop = value;
					if (propList.Count > PropBottomTop)
						propList[PropBottomTop].RealValueDelta = value;
				}
			}
		}

		/// <summary>
		/// Every change re-runs EnableProperties with the current fixed state, so setting 1 narrows
		/// editing to distance and setting -1 or 0 opens all fields again.
		/// </summary>
		public int OnlyDistEnabled
		{
			get { return onlyDistEnabled; }
			set
			{
				if (onlyDistEnabled != value)
				{
					onlyDistEnabled = value;
					EnableProperties(FixedState);
					UpdateLockedButtons();
				}
			}
		}

		public UInt16 UseListSepAsTab
		{
			get { return useListSepAsTab; }
			set { useListSepAsTab = value; }
		}

		public bool AutoUpdate
		{
			get { return autoUpdate; }
			set { autoUpdate = value; }
		}

		public bool AutoZ
		{
			get { return autoZ; }
			set { autoZ = value; }
		}

		/// <summary>
		/// Uses the width of the first active editor only, as all editors are laid out in one
		/// column; with none active the width is just the two frame borders.
		/// </summary>
		public int ClientWidth
		{
			get
			{
				int width = FrameSize * 2;
				foreach (UserControlProperty prop in propList)
					if (prop.Active)
					{
						width += prop.Width;
						break;
					}
				return width;
			}
		}

		/// <summary>
		/// Worked example: FrameSize 1, caption hidden, not fixed, three active editors of 20
		/// pixels gives 1 + 1 + 60 = 62; in the fixed state the OK button's height is added for the
		/// button row.
		/// </summary>
		public int ClientHeight
		{
			get
			{
				int height = FrameSize;
				if (fixedState)
					height += buttonOK.Height;
				height += PropertiesStartHeight;
				foreach (UserControlProperty prop in propList)
					if (prop.Active)
						height += prop.Height;
				return height;
			}
		}

		public int TopSpace
		{
			get { return topSpace; }
		}

		public int FrameSize
		{
			get { return frameSize; }
			set
			{
				if (frameSize != value)
					frameSize = value;
			}
		}

		/// <summary>
		/// Y offset where the first editor starts; with the caption shown, a 13 pixel caption,
		/// TopSpace 3 and FrameSize 1 give 17, otherwise it is just FrameSize.
		/// </summary>
		public int PropertiesStartHeight
		{
			get
			{
				if (ShowCaption)
					return CaptionHeight + TopSpace + FrameSize;
				return FrameSize;
			}
		}

		/// <summary>
		/// The Delta, Distance, Angle, InfoText and BottomTop accessors read and write the editor
		/// at the fixed index, returning 0 or an empty string and ignoring writes when the list is
		/// shorter than that index.
		/// </summary>
		public double DeltaX
		{
			get
			{
				if (propList.Count > PropX)
					return propList[PropX].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropX)
					propList[PropX].RealValue = value;
			}
		}

		public double DeltaY
		{
			get
			{
				if (propList.Count > PropY)
					return propList[PropY].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropY)
					propList[PropY].RealValue = value;
			}
		}

		public double DeltaZ
		{
			get
			{
				if (propList.Count > PropZ)
					return propList[PropZ].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropZ)
					propList[PropZ].RealValue = value;
			}
		}

		public double Distance
		{
			get
			{
				if (propList.Count > PropDist)
					return propList[PropDist].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropDist)
					propList[PropDist].RealValue = value;
			}
		}

		public double Angle
		{
			get
			{
				if (propList.Count > PropAngle)
					return propList[PropAngle].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropAngle)
					propList[PropAngle].RealValue = value;
			}
		}

		public string InfoText
		{
			get
			{
				if (propList.Count > PropInfo)
					return propList[PropInfo].StringValue;
				return "";
			}
			set
			{
				if (propList.Count > PropInfo)
					propList[PropInfo].StringValue = value;
			}
		}

		public double BottomTop
		{
			get
			{
				if (propList.Count > PropBottomTop)
					return propList[PropBottomTop].RealValue;
				return 0;
			}
			set
			{
				if (propList.Count > PropBottomTop)
					propList[PropBottomTop].RealValue = value;
			}
		}

		public bool ShowLocked
		{
			get { return showLocked; }
			set
			{
				if (showLocked != value)
				{
					showLocked = value;
					foreach (UserControlProperty prop in propList)
						prop.ShowLocked = value;
					UpdateForm();
				}
			}
		}

		/// <summary>
		/// A missing editor counts as locked, so callers that skip locked fields also leave absent
		/// ones alone.
		/// </summary>
		public bool LockedDeltaX
		{
			get
			{
				if (propList.Count <= PropX)
					return true;
				return propList[PropX].Locked;
			}
		}

		public bool LockedDeltaY
		{
			get
			{
				if (propList.Count <= PropY)
					return true;
				return propList[PropY].Locked;
			}
		}

		public bool LockedDeltaZ
		{
			get
			{
				if (propList.Count <= PropZ)
					return true;
				return propList[PropZ].Locked;
			}
		}

		public bool LockedDistance
		{
			get
			{
				if (propList.Count <= PropDist)
					return true;
				return propList[PropDist].Locked;
			}
		}

		public bool LockedAngle
		{
			get
			{
				if (propList.Count <= PropAngle)
					return true;
				return propList[PropAngle].Locked;
			}
		}

		public bool LockedBottomTop
		{
			get
			{
				if (propList.Count <= PropBottomTop)
					return true;
				return propList[PropBottomTop].Locked;
			}
		}

		/// <summary>
		/// Empty until some editor has lost focus.
		/// </summary>
		public string LastEditField
		{
			get
			{
				if (lastTextBoxValueLostFocus == null)
					return "";
				return lastTextBoxValueLostFocus.Name;
			}
		}

		#endregion

		#region Constructor / Dispose

		/// <summary>
		/// Fields are assigned directly rather than through their property setters, because most
		/// setters touch propList, which does not exist until it is created further down.
		/// </summary>
		public FormInputAssistant()
		{
			base.Font = utilUI.Fonts.SmallFont;
			// Custom painting with double buffering lets FormInputAssistant_Paint draw the caption
			// and frame without flicker.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			//
			// Klassendesigner-Unterstützung erforderlich.
			//
			this.InitializeComponent();

			// The shared resource image list supplies the tick and arrow glyphs, made transparent
			// with the library's transparency color.
			ResourceImageList imageList = utilUI.ResourceImageList;
			this.buttonOK.Image = imageList.GetBitmap("ia_icons_tick_", utilUI.Colors.TransparencyImage);
			this.buttonOptions.Image = imageList.GetBitmap("ia_icons_down_", utilUI.Colors.TransparencyImage);

			// Init variables
			interactive = true;
			showCaption = false;
			ResetCaption();
			topSpace = 3;
			frameSize = 1;
			showMode = ShowMode.CartesianPolar;
			oldShowMode = ShowMode.None;
			propList = new List<UserControlProperty>();
			userPropList = new List<UserControlProperty>();
			showPropCaptions = false;
			showLocked = false;
			locksDisabled = false;
			fixedState = false;
			decPlaces = 2;
			angleUnit = "rad";
			surveyorType = 0;
			epsilon = 0.000000001;
			ptRef = new Point3DF();
			ptCenter = new Point3DF();
			radius = 0;
			circleDir = 0;
			origBottomTop = 0;
			onlyDistEnabled = 0;
			useListSepAsTab = 1;
			autoUpdate = true;
			autoZ = true;

			lastTextBoxValueLostFocus = null;
			suppressKeyPressEvent = false;

			// Init options
			buttonOK.Visible = fixedState;
			buttonOptions.Visible = false;

			// Create list
			UpdatePropertyList();

			// Update form
			UpdateForm();
		}

		/// <summary>
		/// Bereinigende Ressourcen verwenden.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Field editors are unhooked from this form's handlers and disposed before the
			// designer container and the base form.
			ClearPropertyList();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Props

		/// <summary>
		/// Looks up the editor by name; unknown names and non-editable editors are ignored, and the
		/// text is written only after the optional value reset.
		/// </summary>
		public void SetPropertyText(String propName, String propText, bool setCursor, bool resetValues)
		{
			int index = FindProperty(propName);
			if (index != -1)
			{
				// Targeting any other active field ends the distance-only phase; setting -1
				// re-enables every field through the OnlyDistEnabled setter.
				if (OnlyDistEnabled == 1 && index != PropDist && propList[index].Active)
					OnlyDistEnabled = -1;
				if (propList[index].Editable)
				{
					if (resetValues)
					{
						// With resetValues and a coordinate field, unlocked x, y and z return to 0
						// and unlocked distance and angle are recomputed from those zeros, along
						// the arc when a radius is set.
						if (propName == "x" || propName == "y" || propName == "z")
						{
							if (!LockedDeltaX) DeltaX = 0;
							if (!LockedDeltaY) DeltaY = 0;
							if (!LockedDeltaZ) DeltaZ = 0;

							if (Radius > Epsilon)
							{
								if (!LockedDistance) Distance = CalcDistanceFromCircleXY();
								if (!LockedAngle) Angle = CalcAngleFromCircleXY();
							}
							else
							{
								if (!LockedDistance) Distance = CalcDistanceFromXY();
								if (!LockedAngle) Angle = CalcAngleFromXY();
							}
						}
					}
					propList[index].SetText(propText, setCursor);
				}
			}
		}

		/// <summary>
		/// Indexes past the last user field are ignored; the getters below return an empty string
		/// or 0 for them.
		/// </summary>
		public void UserText(int index, String value)
		{
			if (index >= userPropList.Count)
				return;
			userPropList[index].StringValue = value;
		}

		public String UserText(int index)
		{
			if (index >= userPropList.Count)
				return "";
			return userPropList[index].StringValue;
		}

		public void UserValue(int index, double value)
		{
			if (index >= userPropList.Count)
				return;
			userPropList[index].RealValue = value;
		}

		public double UserValue(int index)
		{
			if (index >= userPropList.Count)
				return 0;
			return userPropList[index].RealValue;
		}

		/// <summary>
		/// Linear search by editor name; an unknown name yields 0.
		/// </summary>
		public double Value(String propName)
		{
			foreach (UserControlProperty prop in propList)
				if (prop.Name.Equals(propName))
					return prop.RealValue;
			return 0;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The mode number indexes the modes registered with AddPropertyMode, where 0 is the first
		/// (relative icon) and 1 the second (absolute icon) for the coordinate and bottom/top
		/// fields.
		/// </summary>
		public void SetPropertyMode(String propName, int propMode)
		{
			int index = FindProperty(propName);
			if (index != -1)
			{
				propList[index].PropertyMode = propMode;
			}
		}

		/// <summary>
		/// Only x, y, z and bottom/top have relative and absolute modes; their default becomes 1
		/// for absolute or 0 for relative, and each is reset to it at once.
		/// </summary>
		public void SetDefaultPropertyModes(Boolean absolute)
		{
			foreach (UserControlProperty prop in propList)
				if (propList.IndexOf(prop) == PropX || propList.IndexOf(prop) == PropY || propList.IndexOf(prop) == PropZ || propList.IndexOf(prop) == PropBottomTop)
				{
					prop.DefaultPropertyMode = absolute ? 1 : 0;
					prop.ResetPropertyMode();
				}
		}

		/// <summary>
		/// Returns the preferred field when it is active and editable; if it is not, returns the
		/// nearest editable field before it, or failing that the first editable one after it.
		/// Example: in Polar mode with preference "x", x and y are inactive, so "dist" is returned.
		/// Returns an empty string when nothing is editable.
		/// </summary>
		public String GetFirstNumberProperty(String prefPropName)
		{
			UserControlProperty firstProp = null;
			bool prefPropFound = false;
			foreach (UserControlProperty prop in propList)
				if (prop.Active && prop.Editable)
					if (prop.Name == prefPropName)
						return prop.Name;
					else
					{
						if (firstProp == null)
						{
							if (prefPropFound)
								return prop.Name;
							firstProp = prop;
						}
					}
				else
					if (!prefPropFound)
						if (prop.Name == prefPropName)
							if (firstProp != null)
								return firstProp.Name;
							else
								prefPropFound = true;
			if (firstProp != null)
				return firstProp.Name;
			return "";
		}

		/// <summary>
		/// Focuses the first active, editable editor in list order; does nothing when none
		/// qualifies.
		/// </summary>
		public void FocusFirst()
		{
			foreach (UserControlProperty prop in propList)
				if (prop.Active && prop.Editable)
				{
					prop.FocusValue();
					return;
				}
		}

		#endregion

		#region User controls

		/// <summary>
		/// Builds all PropCount editors from scratch, wiring each to this form's handlers; any
		/// existing editors are disposed first.
		/// </summary>
		private void CreatePropertyList()
		{
			// Alle vorhandenen Ele auslagern
			ClearPropertyList();

			// Create all
			for (int I = 0; I < PropCount; I++)
			{
				UserControlProperty newProp = new UserControlProperty();

				switch (I)
				{
					case PropX:
						{
							newProp.Name = "x";
							if (SurveyorType == 0)
							{
								newProp.AddPropertyMode("property_icons_xrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10012, "X-Koord (rel)"));
								newProp.AddPropertyMode("property_icons_xabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10013, "X-Koord (abs)"));
							}
							else
							{
								newProp.AddPropertyMode("property_icons_yrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10012, "X-Koord (rel)"));
								newProp.AddPropertyMode("property_icons_yabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10013, "X-Koord (abs)"));
							}
							newProp.EnablePropertyModes(true);
							break;
						}

					case PropY:
						{
							newProp.Name = "y";
							if (SurveyorType == 0)
							{
								newProp.AddPropertyMode("property_icons_yrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10014, "Y-Koord (rel)"));
								newProp.AddPropertyMode("property_icons_yabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10015, "Y-Koord (abs)"));
							}
							else
							{
								newProp.AddPropertyMode("property_icons_xrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10014, "Y-Koord (rel)"));
								newProp.AddPropertyMode("property_icons_xabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10015, "Y-Koord (abs)"));
							}
							newProp.EnablePropertyModes(true);
							break;
						}

					case PropZ:
						{
							newProp.Name = "z";
							newProp.AddPropertyMode("property_icons_zrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10016, "Z-Koord (rel)"));
							newProp.AddPropertyMode("property_icons_zabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10017, "Z-Koord (abs)"));
							newProp.EnablePropertyModes(true);
							break;
						}

					case PropDist:
						{
							newProp.Name = "dist";
							newProp.AddPropertyMode("property_icons_dist_", TrtMsg.Get(TrtMsg.Group.Trt, 1917, "Abstand"));
							break;
						}

					case PropAngle:
						{
							newProp.Name = "angle";
							newProp.AddPropertyMode("property_icons_angle_", TrtMsg.Get(TrtMsg.Group.Trt, 1916, "Winkel"));
							break;
						}

					case PropBottomTop:
						{
							newProp.Name = "bottomtop";
							newProp.AddPropertyMode("property_icons_bottomrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10018, "Unterkante (rel)"));
							newProp.AddPropertyMode("property_icons_bottomabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10019, "Unterkante (abs)"));
							newProp.EnablePropertyModes(true);
							break;
						}

					case PropInfo:
						{
							newProp.Name = "info";
							newProp.AddPropertyMode("property_icons_info_", TrtMsg.Get(TrtMsg.Group.Trt, 2042, "Info"));
							break;
						}
				}

				// Indices above PropLast become user fields user0 to user3, start inactive and are
				// also recorded in userPropList.
				if (I > PropLast)
				{
					newProp.Name = "user" + (I - PropLast - 1).ToString();
					newProp.AddPropertyMode("property_icons_info_", newProp.Name);
					newProp.Active = false;
					userPropList.Add(newProp);
				}

				// TabIndex follows list order, so SelectNextControl in TextBoxValueKeyDown walks
				// the fields in the same order as LocateProperties stacks them.
				newProp.TabIndex = I;

				// Register events
				newProp.TextBoxValueKeyDown += new UserControlProperty.EventHandlerTextBoxValueKeyDown(TextBoxValueKeyDown);
				newProp.TextBoxValueKeyPress += new UserControlProperty.EventHandlerTextBoxValueKeyPress(TextBoxValueKeyPress);
				newProp.TextBoxValueLostFocus += new UserControlProperty.EventHandlerTextBoxValueLostFocus(TextBoxValueLostFocus);
				newProp.ButtonLockedClick += new UserControlProperty.EventHandlerButtonLockedClick(ButtonLockedClick);
				newProp.Calculate += new UserControlProperty.EventHandlerCalculate(Calculate);

				// Add to list
				propList.Add(newProp);
			}
		}

		/// <summary>
		/// Unsubscribing with freshly built delegates works because delegates compare equal when
		/// target and method match.
		/// </summary>
		private void ClearPropertyList()
		{
			// Alle vorhandenen Ele auslagern
			foreach (UserControlProperty prop in propList)
			{
				// Unregister events
				prop.TextBoxValueKeyDown -= new UserControlProperty.EventHandlerTextBoxValueKeyDown(TextBoxValueKeyDown);
				prop.TextBoxValueKeyPress -= new UserControlProperty.EventHandlerTextBoxValueKeyPress(TextBoxValueKeyPress);
				prop.TextBoxValueLostFocus -= new UserControlProperty.EventHandlerTextBoxValueLostFocus(TextBoxValueLostFocus);
				prop.ButtonLockedClick -= new UserControlProperty.EventHandlerButtonLockedClick(ButtonLockedClick);
				prop.Calculate -= new UserControlProperty.EventHandlerCalculate(Calculate);

				prop.Dispose();
			}
			propList.Clear();

			// The user editors were already disposed through propList, since both lists hold the
			// same objects.
			userPropList.Clear();
		}

		/// <summary>
		/// Applies ShowMode to every editor: x and y show in Cartesian, CartesianPolar, Cartesian3D
		/// and Cartesian3DAndDistance; z only in the two 3D modes; distance in Polar,
		/// CartesianPolar, Distance, Radius and Cartesian3DAndDistance; angle in Polar,
		/// CartesianPolar and Angle; bottom/top in Bottom and Top; info only in Info. User fields
		/// show when active.
		/// </summary>
		public void UpdatePropertyList()
		{
			// Create list if not done yet
			if (propList.Count != PropCount)
				CreatePropertyList();

			// Update all properties
			foreach (UserControlProperty prop in propList)
			{
				// Built-in editors start hidden and only the matching mode checks below make them
				// visible.
				bool propVisible = false;

				// Decide which property to enable
				switch (propList.IndexOf(prop))
				{
					case PropX:
						{
							prop.RealValueDelta = ReferencePoint.X;
							prop.DecPlaces = DecPlaces;
							if (ShowMode == ShowMode.Cartesian || ShowMode == ShowMode.CartesianPolar || ShowMode == ShowMode.Cartesian3D || ShowMode == ShowMode.Cartesian3DAndDistance)
								propVisible = true;
							break;
						}

					case PropY:
						{
							prop.RealValueDelta = ReferencePoint.Y;
							prop.DecPlaces = DecPlaces;
							if (ShowMode == ShowMode.Cartesian || ShowMode == ShowMode.CartesianPolar || ShowMode == ShowMode.Cartesian3D || ShowMode == ShowMode.Cartesian3DAndDistance)
								propVisible = true;
							break;
						}

					case PropZ:
						{
							prop.RealValueDelta = ReferencePoint.Z;
							prop.DecPlaces = DecPlaces;
							if (ShowMode == ShowMode.Cartesian3D || ShowMode == ShowMode.Cartesian3DAndDistance)
								propVisible = true;
							break;
						}

					case PropDist:
						{
							// The distance field is relabelled as radius in Radius mode, with the
							// same icon.
							prop.ClearPropertyModes();
							if (ShowMode == ShowMode.Radius)
								prop.AddPropertyMode("property_icons_dist_", TrtMsg.Get(TrtMsg.Group.Trt, 2780, "Radius"));
							else
								prop.AddPropertyMode("property_icons_dist_", TrtMsg.Get(TrtMsg.Group.Trt, 1917, "Abstand"));
							prop.DecPlaces = DecPlaces;
							if (ShowMode == ShowMode.Polar || ShowMode == ShowMode.CartesianPolar || ShowMode == ShowMode.Distance || ShowMode == ShowMode.Radius || ShowMode == ShowMode.Cartesian3DAndDistance)
								propVisible = true;
							break;
						}

					case PropAngle:
						{
							prop.RealValueUnit = AngleUnit;
							if (ShowMode == ShowMode.Polar || ShowMode == ShowMode.CartesianPolar || ShowMode == ShowMode.Angle)
								propVisible = true;
							break;
						}

					case PropBottomTop:
						{
							prop.ClearPropertyModes();
							// Top mode swaps the bottom-edge icons and texts for top-edge ones on
							// the same editor.
							if (ShowMode == ShowMode.Top)
							{
								prop.AddPropertyMode("property_icons_toprel_", TrtMsg.Get(TrtMsg.Group.Trt, 10020, "Oberkante (rel)"));
								prop.AddPropertyMode("property_icons_topabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10021, "Oberkante (abs)"));
							}
							else
							{
								prop.AddPropertyMode("property_icons_bottomrel_", TrtMsg.Get(TrtMsg.Group.Trt, 10018, "Unterkante (rel)"));
								prop.AddPropertyMode("property_icons_bottomabs_", TrtMsg.Get(TrtMsg.Group.Trt, 10019, "Unterkante (abs)"));
							}
							prop.EnablePropertyModes(true);
							prop.RealValueDelta = OriginalBottomTop;
							prop.DecPlaces = DecPlaces;
							if (ShowMode == ShowMode.Bottom || ShowMode == ShowMode.Top)
								propVisible = true;
							break;
						}

					case PropInfo:
						{
							if (ShowMode == ShowMode.Info)
								propVisible = true;
							break;
						}
				}

				// User properties
				if (userPropList.Contains(prop))
					propVisible = prop.Active;

				// Responsible for all
				prop.Font = this.Font;
				// Caption and lock display are reapplied to every editor here because editors
				// created later would not have received the earlier setter calls.
				prop.ShowCaption = ShowPropertyCaptions;
				prop.ShowLocked = ShowLocked;

				// Add or remove property control
				if (propVisible)
				{
					// Adding only when absent keeps a control from being added twice; removal of
					// an absent control is harmless in Windows Forms.
					prop.Active = true;
					if (Controls.IndexOf(prop) == -1)
						Controls.Add(prop);
				}
				else
				{
					prop.Active = false;
					Controls.Remove(prop);
				}
			}
		}

		/// <summary>
		/// Replaces the user field's modes with a single caller-given icon and caption; isAngle
		/// gives it the current AngleUnit, otherwise no unit. Indexes past the last user field are
		/// ignored.
		/// </summary>
		public void SetUserProperty(int index, bool active, bool isAngle, String strIcon, String strCaption)
		{
			if (index >= userPropList.Count)
				return;
			userPropList[index].ClearPropertyModes();
			userPropList[index].AddPropertyMode(strIcon, strCaption);
			userPropList[index].Active = active;
			userPropList[index].IsAngle = isAngle;
			userPropList[index].RealValueUnit = isAngle ? AngleUnit : "";
			UpdatePropertyList();
			UpdateForm();
		}

		private void DeactivateUserProperties()
		{
			foreach (UserControlProperty prop in userPropList)
				prop.Active = false;
		}

		/// <summary>
		/// Returns the first index whose editor has the given name, or -1.
		/// </summary>
		public int FindProperty(String name)
		{
			int found = -1;
			int i = 0;

			while (i < propList.Count && found == -1)
			{
				if (propList[i].Name == name)
					found = i;
				i++;
			}

			return found;
		}

		#endregion

		#region High Level Methods - Setting

		public void ResetCaption()
		{
			Caption = TrtMsg.Get(TrtMsg.Group.Trt, 4068, "Punkteingabe");
		}

		/// <summary>
		/// Unlocks every field, re-evaluates whether lock buttons stay visible, and tells the host
		/// the values changed.
		/// </summary>
		public void ResetLocks()
		{
			foreach (UserControlProperty prop in propList)
				prop.Locked = false;
			UpdateLockedButtons();

			if (CallbackValuesChanged != null)
				CallbackValuesChanged(this, new DotNetCallbackArgs());
		}

		/// <summary>
		/// Returns settings to the constructor defaults through the property setters, so the mode
		/// change rebuilds visibility and a negative CircleDir going back to 0 raises
		/// CallbackCircleDirChanged.
		/// </summary>
		public void Reset()
		{
			// The caption flag is written directly, so hiding the caption relies on the relayout
			// that the ShowMode setter runs.
			showCaption = false;
			ResetCaption();
			ShowMode = ShowMode.CartesianPolar;
			OldShowMode = ShowMode.None;
			DecPlaces = 2;
			AngleUnit = "rad";
			Epsilon = 0.000000001;
			ReferencePoint = new Point3DF();
			Radius = 0;
			CircleDir = 0;
			OriginalBottomTop = 0;
			OnlyDistEnabled = 0;
			foreach (UserControlProperty prop in propList)
				prop.Reset();

			if (CallbackValuesChanged != null)
				CallbackValuesChanged(this, new DotNetCallbackArgs());
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stacks the active editors top to bottom, starting at FrameSize from the left and
		/// PropertiesStartHeight from the top.
		/// </summary>
		public void LocateProperties()
		{
			Point pos = Point.Empty;
			pos.X += FrameSize;
			pos.Y += PropertiesStartHeight;

			foreach (UserControlProperty prop in propList)
			{
				if (prop.Active)
				{
					prop.Location = new Point(pos.X, pos.Y);
					pos.Y += prop.Height;
				}
			}
		}

		/// <summary>
		/// Centers the OK button at two fifths and the options button at three fifths of the width,
		/// one pixel above the bottom: with width 200 and 12 pixel wide buttons their left edges
		/// are 74 and 114.
		/// </summary>
		public void LocateButtons()
		{
			int left = ClientWidth * 2 / 5 - buttonOK.Width / 2;
			int top = ClientHeight - buttonOK.Height - 1;
			buttonOK.Location = new Point(left, top);

			left = ClientWidth * 3 / 5 - buttonOptions.Width / 2;
			top = ClientHeight - buttonOptions.Height - 1;
			buttonOptions.Location = new Point(left, top);
		}

		/// <summary>
		/// Called with the live cursor: stores the context, writes cursor minus reference into
		/// unlocked deltas, and derives unlocked distance and angle along the arc when a radius is
		/// set, otherwise along the straight line.
		/// </summary>
		public void UpdateContent(Point3DF curPos, Point3DF lastPos, Point3DF centerPos, double rad)
		{
			// Save rel ref point, center point and radius
			ReferencePoint = lastPos;
			CenterPoint = centerPos;
			Radius = rad;

			if (!LockedDeltaX) DeltaX = curPos.X - ReferencePoint.X;
			if (!LockedDeltaY) DeltaY = curPos.Y - ReferencePoint.Y;
			if (!LockedDeltaZ) DeltaZ = curPos.Z - ReferencePoint.Z;

			if (Radius > Epsilon)
			{
				// Calc new circle direction
				double refX = GetRefXOnCircle();
				double refY = GetRefYOnCircle();
				double diffAngle = GetAngleDiff(refX, refY, refX + DeltaX, refY + DeltaY);
				double rad90 = Math.PI / 2;
				double rad180 = Math.PI;
				double rad270 = 3 * Math.PI / 2;
				// CircleDir is a small state machine fed by the angle from reference to cursor in
				// [0, 2π), measured in the current direction. From 0, under 90 degrees gives 1,
				// under 180 gives 2, under 270 gives -2, else -1.
				if (CircleDir == 0)
				{
					if (diffAngle < rad90)
						CircleDir = 1;
					else if (diffAngle < rad180)
						CircleDir = 2;
					else if (diffAngle < rad270)
						CircleDir = -2;
					else
						CircleDir = -1;
				}
				else if (CircleDir == 1) // circle to the right
				{
					// In state 1 or -1, passing 90 degrees moves to magnitude 2, but a jump beyond
					// 270 means the cursor went back past the reference, so the sign flips.
					// Example: CircleDir 1 and 300 degrees gives -1.
					if (diffAngle >= rad90)
					{
						if (diffAngle > rad270)
							CircleDir = -1;
						else
							CircleDir = 2;
					}
				}
				else if (CircleDir == 2) // circle to the right over center line
				{
					// In state 2 or -2 only dropping back under 90 degrees returns to magnitude 1,
					// so a long sweep beyond 270 keeps its direction instead of flipping.
					if (diffAngle < rad90)
						CircleDir = 1;
				}
				else if (CircleDir == -1) // circle to the left
				{
					if (diffAngle >= rad90)
					{
						if (diffAngle > rad270)
							CircleDir = 1;
						else
							CircleDir = -2;
					}
				}
				else if (CircleDir == -2) // circle to left over center line
				{
					if (diffAngle < rad90)
						CircleDir = -1;
				}

				if (!LockedDistance) Distance = CalcDistanceFromCircleXY();
				if (!LockedAngle) Angle = CalcAngleFromCircleXY();
			}
			else
			{
				if (!LockedDistance) Distance = CalcDistanceFromXY();
				if (!LockedAngle) Angle = CalcAngleFromXY();
			}
		}

		/// <summary>
		/// Solves the remaining values after the field named by strEdited changed. Without a radius
		/// it works on the straight line through the reference point; with one it works along the
		/// circle, keeping every locked field as it is.
		/// </summary>
		public void UpdateOtherValues(String strEdited)
		{
			int propDeltaX = propList.Count > PropX ? PropX : -1;
			int propDeltaY = propList.Count > PropY ? PropY : -1;
			int propDistance = propList.Count > PropDist ? PropDist : -1;
			int propAngle = propList.Count > PropAngle ? PropAngle : -1;

			bool lockedDeltaX = propDeltaX != -1 ? propList[propDeltaX].Locked : false;
			bool lockedDeltaY = propDeltaY != -1 ? propList[propDeltaY].Locked : false;
			bool lockedDistance = propDistance != -1 ? propList[propDistance].Locked : false;
			bool lockedAngle = propAngle != -1 ? propList[propAngle].Locked : false;

			// Straight-line case: when x or y was edited, a locked distance or angle fixes the
			// other coordinate, otherwise distance and angle follow from x and y.
			if (Radius < Epsilon)
			{
				if (strEdited == "x" || strEdited == "y")
				{
					if (lockedDistance)
					{
						if (strEdited == "x")
						{
							// Example: distance locked at 5, x edited to 3, y previously -1 gives
							// y = -4 (the old sign is kept) and angle = atan2(-4, 3).
							DeltaY = CalcYFromXD();
							Angle = CalcAngleFromXY();
						}
						else if (strEdited == "y")
						{
							DeltaX = CalcXFromYD();
							Angle = CalcAngleFromXY();
						}
					}
					else if (lockedAngle)
					{
						if (strEdited == "x")
						{
							DeltaY = CalcYFromXA();
							Distance = CalcDistanceFromXA();
						}
						else if (strEdited == "y")
						{
							DeltaX = CalcXFromYA();
							Distance = CalcDistanceFromYA();
						}
					}
					else
					{
						Distance = CalcDistanceFromXY();
						Angle = CalcAngleFromXY();
					}
				}
				else
				{
					// Every name other than x or y reaches this branch, z and bottom/top included;
					// a locked x or y is kept and the other solved, otherwise both follow from
					// distance and angle as d·cos a and d·sin a.
					if (lockedDeltaX)
					{
						if (strEdited == "dist")
						{
							DeltaY = CalcYFromXD();
							Angle = CalcAngleFromXY();
						}
						else if (strEdited == "angle")
						{
							DeltaY = CalcYFromXA();
							Distance = CalcDistanceFromXA();
						}
					}
					else if (lockedDeltaY)
					{
						if (strEdited == "dist")
						{
							DeltaX = CalcXFromYD();
							Angle = CalcAngleFromXY();
						}
						else if (strEdited == "angle")
						{
							DeltaX = CalcXFromYA();
							Distance = CalcDistanceFromYA();
						}
					}
					else
					{
						DeltaX = CalcXFromDA();
						DeltaY = CalcYFromDA();
					}
				}
			}
			else
			{
				// Arc case: the edited value picks the point on the circle and each unlocked value
				// is derived from it; the arc calculators divide by Radius, which is at least
				// Epsilon here.
				if (strEdited == "x")
				{
					if (!lockedDeltaY) DeltaY = CalcYFromCircleX();
					if (!lockedDistance) Distance = CalcDistanceFromCircleX();
					if (!lockedAngle) Angle = CalcAngleFromCircleX();
				}
				else if (strEdited == "y")
				{
					if (!lockedDeltaX) DeltaX = CalcXFromCircleY();
					if (!lockedDistance) Distance = CalcDistanceFromCircleY();
					if (!lockedAngle) Angle = CalcAngleFromCircleY();
				}
				else if (strEdited == "dist")
				{
					if (!lockedDeltaX) DeltaX = CalcXFromCircleD();
					if (!lockedDeltaY) DeltaY = CalcYFromCircleD();
					if (!lockedAngle) Angle = CalcAngleFromCircleD();
				}
				else if (strEdited == "angle")
				{
					if (!lockedDeltaX) DeltaX = CalcXFromCircleA();
					if (!lockedDeltaY) DeltaY = CalcYFromCircleA();
					if (!lockedDistance) Distance = CalcDistanceFromCircleA();
				}
			}
		}

		/// <summary>
		/// Lock buttons are shown while fixed, not in the distance-only phase and not disabled, and
		/// in any state as long as some field is locked.
		/// </summary>
		public void UpdateLockedButtons()
		{
			bool forceShowLocked = fixedState && OnlyDistEnabled != 1 && !LocksDisabled;

			if (!forceShowLocked)
			{
				foreach (UserControlProperty prop in propList)
					if (prop.Locked)
					{
						forceShowLocked = true;
						break;
					}
			}

			ShowLocked = forceShowLocked;
		}

		/// <summary>
		/// Setting ShowLocked runs its own UpdateForm when the value changes; that nested pass
		/// finds it unchanged, so the recursion stops after one level.
		/// </summary>
		public void UpdateForm()
		{
			// Update locked buttons
			UpdateLockedButtons();

			// Locate
			LocateProperties();

			// Locate options
			LocateButtons();

			// Redraw
			Refresh();

			// Update size and position
			if (fixedState)
				UpdateWindowRect();
		}

		public void UpdateWindowRect()
		{
			UpdateWindowRect(RelLocation.X, RelLocation.Y, 0, 0);
		}

		/// <summary>
		/// The passed width and height are replaced by the computed client size, so callers only
		/// control the position.
		/// </summary>
		public override void UpdateWindowRect(int x, int y, int width, int height)
		{
			width = ClientWidth;
			height = ClientHeight;
			base.UpdateWindowRect(x, y, width, height);
			Refresh();
		}

		/// <summary>
		/// Moving focus to the OK button makes the edited field lose focus where the button can
		/// take it, so TextBoxValueLostFocus updates the dependent values before the host is told
		/// about the confirmation.
		/// </summary>
		public void Confirm()
		{
			buttonOK.Focus();
			FocusFirst();

			if (CallbackConfirmed != null)
				CallbackConfirmed(this, new DotNetCallbackArgs());
		}

		/// <summary>
		/// Disabling makes every field read-only. Enabling with OnlyDistEnabled 1 and an active
		/// distance field leaves only distance editable, which FocusFirst then focuses as the first
		/// editable field; otherwise all fields become editable.
		/// </summary>
		public void EnableProperties(bool enable)
		{
			bool forceFirstEdit = false;
			UserControlProperty distProp = null;

			if (propList.Count > PropDist)
				distProp = propList[PropDist];

			if (enable && OnlyDistEnabled == 1 && distProp != null)
				forceFirstEdit = distProp.Active;

			foreach (UserControlProperty prop in propList)
			{
				if (!enable || (forceFirstEdit && prop != distProp))
					prop.Editable = false;
				else
					prop.Editable = true;
			}

			if (enable || forceFirstEdit)
			{
				FocusFirst();
			}
		}

		/// <summary>
		/// Applies only in the fixed state and after some field has lost focus at least once.
		/// </summary>
		public void RestoreEditing()
		{
			if (fixedState && lastTextBoxValueLostFocus != null)
				lastTextBoxValueLostFocus.RestoreEditing();
		}

		#endregion

		#region Calculation

		/// <summary>
		/// The reference point relative to the circle center; all arc math works in this
		/// center-based frame.
		/// </summary>
		private double GetRefXOnCircle()
		{
			return ReferencePoint.X - CenterPoint.X;
		}

		private double GetRefYOnCircle()
		{
			return ReferencePoint.Y - CenterPoint.Y;
		}

		/// <summary>
		/// Returns the other coordinate of a point on the circle with the requested sign, or 0 when
		/// the given coordinate lies outside the circle. Example: Radius 5 and xy 3 give ±4.
		/// </summary>
		private double GetCoordOnCircle(double xy, bool positive)
		{
			// Check if vector is on circle at all
			if (Math.Abs(xy) > Radius)
				return 0;
			return (positive ? 1.0 : -1.0) * Math.Sqrt(Radius * Radius - xy * xy);
		}

		/// <summary>
		/// Standard 2D rotation of the center-relative reference point by angle; GetYFromAngle
		/// supplies the matching y.
		/// </summary>
		private double GetXFromAngle(double xRef, double yRef, double angle)
		{
			return xRef * Math.Cos(angle) - yRef * Math.Sin(angle);
		}

		private double GetYFromAngle(double xRef, double yRef, double angle)
		{
			return xRef * Math.Sin(angle) + yRef * Math.Cos(angle);
		}

		/// <summary>
		/// Angle from reference to new vector, normalized to [0, 2π) and measured reversed when
		/// CircleDir is negative; 0 if either vector is shorter than Epsilon. Example: reference
		/// (1, 0) and new (0, 1) give π/2, or 3π/2 when CircleDir is negative.
		/// </summary>
		private double GetAngleDiff(double xRef, double yRef, double xNew, double yNew)
		{
			// Calc angles between reference and new
			if ((Math.Abs(xRef) < Epsilon && Math.Abs(yRef) < Epsilon) || (Math.Abs(xNew) < Epsilon && Math.Abs(yNew) < Epsilon))
				return 0;
			double angleDiff = 0;
			if (CircleDir < 0)
				angleDiff = Math.Atan2(yRef, xRef) - Math.Atan2(yNew, xNew);
			else
				angleDiff = Math.Atan2(yNew, xNew) - Math.Atan2(yRef, xRef);
			if (angleDiff < 0)
				angleDiff += 2 * Math.PI;
			return angleDiff;
		}

		/// <summary>
		/// Arc length for an angle in radians: Radius 2 and π/2 give π.
		/// </summary>
		private double GetDistanceFromAngle(double angle)
		{
			return Radius * angle;
		}

		// X

		public double CalcXFromYD()
		{
			// Solves x from the current y and distance, keeping the sign of the current x:
			// distance 5, y 3 and x -1 give -4; returns 0 when |y| exceeds the distance.
			double x = DeltaX;
			double y = DeltaY;
			double dist = Distance;
			if (Math.Abs(y) > dist)
				return 0;
			else
			{
				if (x >= 0)
					return Math.Sqrt(dist * dist - y * y);
				else
					return -Math.Sqrt(dist * dist - y * y);
			}
		}

		/// <summary>
		/// x = y·cos a / sin a; with sin a near zero the line is horizontal and the current x is
		/// kept. Example: 45 degrees and y 2 give x 2.
		/// </summary>
		public double CalcXFromYA()
		{
			double x = DeltaX;
			double y = DeltaY;
			double angle = Angle;
			double sin = Math.Sin(angle);
			if (Math.Abs(sin) < Epsilon)
				return x;
			return y * Math.Cos(angle) / sin;
		}

		/// <summary>
		/// Polar to cartesian: distance 2 at angle 0 gives x 2.
		/// </summary>
		public double CalcXFromDA()
		{
			return Distance * Math.Cos(Angle);
		}

		/// <summary>
		/// Finds the circle point with the new y on the same side as the current x and returns its
		/// x relative to the reference. Example: center (0, 0), reference (5, 0), Radius 5, DeltaY
		/// 3, DeltaX -1 gives newX 4 and a result of -1.
		/// </summary>
		public double CalcXFromCircleY()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc X from Y
			double newY = refY + DeltaY;
			double newX = GetCoordOnCircle(newY, refX + DeltaX >= 0);

			// Return
			return newX - refX;
		}

		/// <summary>
		/// Turns the arc length into an angle, signed by the sweep direction, and rotates the
		/// reference point by it. Example: Radius 5, reference (5, 0), distance 5π/2 gives angle
		/// π/2, x 0 and a result of -5.
		/// </summary>
		public double CalcXFromCircleD()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc angle
			double angle = Distance / Radius;
			if (CircleDir < 0)
				angle *= -1;

			// Calc values by angle
			double x = GetXFromAngle(refX, refY, angle);

			// Return
			return x - refX;
		}

		/// <summary>
		/// Same as CalcXFromCircleD, but rotates by the angle field directly.
		/// </summary>
		public double CalcXFromCircleA()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc angle
			double angle = Angle;
			if (CircleDir < 0)
				angle *= -1;

			// Calc values by angle
			double x = GetXFromAngle(refX, refY, angle);

			// Return
			return x - refX;
		}

		// Y

		public double CalcYFromXD()
		{
			// Solves y from the current x and distance, keeping the sign of the current y; returns
			// 0 when |x| exceeds the distance.
			double x = DeltaX;
			double y = DeltaY;
			double dist = Distance;
			if (Math.Abs(x) > dist)
				return 0;
			else
			{
				if (y >= 0)
					return Math.Sqrt(dist * dist - x * x);
				else
					return -Math.Sqrt(dist * dist - x * x);
			}
		}

		/// <summary>
		/// y = x·sin a / cos a; with cos a near zero the line is vertical and the current y is
		/// kept.
		/// </summary>
		public double CalcYFromXA()
		{
			double x = DeltaX;
			double y = DeltaY;
			double angle = Angle;
			double cos = Math.Cos(angle);
			if (Math.Abs(cos) < Epsilon)
				return y;
			return x * Math.Sin(angle) / cos;
		}

		/// <summary>
		/// Polar to cartesian: distance 2 at π/2 gives y 2.
		/// </summary>
		public double CalcYFromDA()
		{
			return Distance * Math.Sin(Angle);
		}

		/// <summary>
		/// Finds the circle point with the new x on the same side as the current y and returns its
		/// y relative to the reference.
		/// </summary>
		public double CalcYFromCircleX()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc Y from X
			double newX = refX + DeltaX;
			double newY = GetCoordOnCircle(newX, refY + DeltaY >= 0);

			// Return
			return newY - refY;
		}

		/// <summary>
		/// Rotates the reference point by the arc length over the radius, signed by CircleDir, and
		/// returns the y change.
		/// </summary>
		public double CalcYFromCircleD()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc angle
			double angle = Distance / Radius;
			if (CircleDir < 0)
				angle *= -1;

			// Calc values by angle
			double y = GetYFromAngle(refX, refY, angle);

			// Return
			return y - refY;
		}

		/// <summary>
		/// Rotates the reference point by the angle field, signed by CircleDir, and returns the y
		/// change.
		/// </summary>
		public double CalcYFromCircleA()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc angle
			double angle = Angle;
			if (CircleDir < 0)
				angle *= -1;

			// Calc values by angle
			double y = GetYFromAngle(refX, refY, angle);

			// Return
			return y - refY;
		}

		// Dist

		public double CalcDistanceFromXY()
		{
			// Straight-line length of the delta vector: x 3 and y 4 give 5.
			double x = DeltaX;
			double y = DeltaY;
			return Math.Sqrt(x * x + y * y);
		}

		/// <summary>
		/// Distance along the line from x and angle; with cos a near zero x carries no information,
		/// so the current distance is kept.
		/// </summary>
		public double CalcDistanceFromXA()
		{
			double x = DeltaX;
			double dist = Distance;
			double cos = Math.Cos(Angle);
			if (Math.Abs(cos) < Epsilon)
				return dist;
			return Math.Abs(x / cos);
		}

		/// <summary>
		/// Distance along the line from y and angle; with sin a near zero the current distance is
		/// kept.
		/// </summary>
		public double CalcDistanceFromYA()
		{
			double y = DeltaY;
			double dist = Distance;
			double sin = Math.Sin(Angle);
			if (Math.Abs(sin) < Epsilon)
				return dist;
			return Math.Abs(y / sin);
		}

		/// <summary>
		/// Projects the new x onto the circle, keeping the current y's side, and returns the arc
		/// length swept from the reference point.
		/// </summary>
		public double CalcDistanceFromCircleX()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// New X
			double newX = refX + DeltaX;
			double newY = GetCoordOnCircle(newX, refY + DeltaY >= 0);

			// Return distance
			return GetDistanceFromAngle(GetAngleDiff(refX, refY, newX, newY));
		}

		/// <summary>
		/// Projects the new y onto the circle, keeping the current x's side, and returns the arc
		/// length swept from the reference point.
		/// </summary>
		public double CalcDistanceFromCircleY()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// New Y
			double newY = refY + DeltaY;
			double newX = GetCoordOnCircle(newY, refX + DeltaX >= 0);

			// Return distance
			return GetDistanceFromAngle(GetAngleDiff(refX, refY, newX, newY));
		}

		/// <summary>
		/// Uses the cursor point as is, without projecting it onto the circle, so the arc length
		/// follows only its direction from the center.
		/// </summary>
		public double CalcDistanceFromCircleXY()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// New point
			double newX = refX + DeltaX;
			double newY = refY + DeltaY;

			// Return distance
			return GetDistanceFromAngle(GetAngleDiff(refX, refY, newX, newY));
		}

		/// <summary>
		/// Arc length for the angle field, taken as radians.
		/// </summary>
		public double CalcDistanceFromCircleA()
		{
			return GetDistanceFromAngle(Angle);
		}

		// Angle

		public double CalcAngleFromXY()
		{
			// Direction of the delta vector via Atan2, in (-π, π]; a zero-length vector keeps the
			// current angle instead of snapping to 0.
			double x = DeltaX;
			double y = DeltaY;
			double angle = Angle;
			if (Math.Abs(x) < Epsilon && Math.Abs(y) < Epsilon)
				return angle;
			return Math.Atan2(y, x);
		}

		/// <summary>
		/// Sweep angle to the circle point found from the new x, keeping the current y's side.
		/// </summary>
		public double CalcAngleFromCircleX()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc Y from X
			double newX = refX + DeltaX;
			double newY = GetCoordOnCircle(newX, refY + DeltaY >= 0);

			// Return
			return GetAngleDiff(refX, refY, newX, newY);
		}

		/// <summary>
		/// Sweep angle to the circle point found from the new y, keeping the current x's side.
		/// </summary>
		public double CalcAngleFromCircleY()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// Calc X from Y
			double newY = refY + DeltaY;
			double newX = GetCoordOnCircle(newY, refX + DeltaX >= 0);

			// Return
			return GetAngleDiff(refX, refY, newX, newY);
		}

		/// <summary>
		/// Sweep angle towards the unprojected cursor direction, in [0, 2π).
		/// </summary>
		public double CalcAngleFromCircleXY()
		{
			// Calc relative X and Y
			double refX = GetRefXOnCircle();
			double refY = GetRefYOnCircle();

			// New point
			double newX = refX + DeltaX;
			double newY = refY + DeltaY;

			// Return angle
			return GetAngleDiff(refX, refY, newX, newY);
		}

		/// <summary>
		/// Unsigned sweep angle for the arc length: distance π with Radius 2 gives π/2.
		/// </summary>
		public double CalcAngleFromCircleD()
		{
			return Distance / Radius;
		}

		#endregion

		#region Handlers

		/// <summary>
		/// Wired to each editor's Calculate event: hands the typed text to the host and returns the
		/// "Result" parameter when the host marks it handled, otherwise 0.
		/// </summary>
		private double Calculate(String text)
		{
			double result = 0.0;

			if (this.CallbackCalculate != null)
			{
				DotNetCallbackArgs args = new DotNetCallbackArgs();
				args.AddParam(new DotNetCallbackArgsParamString("Text", text, 256));
				this.CallbackCalculate(this, args);
				if (args.Handled)
				{
					DotNetCallbackArgsParamReal par = args.GetParamByName("Result") as DotNetCallbackArgsParamReal;
					if (par != null)
						result = par.Value;
				}
			}

			return result;
		}

		#endregion

		#region Events

		/// <summary>
		/// Draws the caption at the top left and a dark gray frame around the editor area; with
		/// FrameSize 1 and no caption the frame runs from (0, 0) to the last pixel column and row.
		/// </summary>
		private void FormInputAssistant_Paint(object sender, PaintEventArgs e)
		{
			// Draw caption
			if (ShowCaption)
				e.Graphics.DrawString(Caption, this.Font, Brushes.Black, 1, 1);

			// Draw rectangle
			int top = PropertiesStartHeight - FrameSize;
			int height = ClientHeight - 1;
			Rectangle rect = new Rectangle(0, top, ClientWidth - 1, height - top);
			e.Graphics.DrawRectangle(Pens.DarkGray, rect);

			// Frame sizes above 1 add a second rectangle inset by FrameSize - 1.
			if (FrameSize > 1)
			{
				rect = new Rectangle(rect.Left + FrameSize - 1, rect.Top + FrameSize - 1, rect.Width - FrameSize - 2, rect.Height - FrameSize - 2);
				e.Graphics.DrawRectangle(Pens.DarkGray, rect);
			}
		}

		/// <summary>
		/// Turns keys in an editor into tab moves: tabMode 1 moves forward, 2 backward. Keys that
		/// produce the list separator also carry the current distance into x and can switch to 3D.
		/// </summary>
		void TextBoxValueKeyDown(object sender, KeyEventArgs e)
		{
			// 0=undef, 1=forward, 2=backward
			int tabMode = 0;
			bool autoSetDist = false;

			// Listenseparator?
			if (useListSepAsTab > 0)
			{
				// With ";" as separator, Shift plus the comma key counts; with "," the comma key
				// without Shift counts, and the numpad decimal key too when useListSepAsTab is 2.
				String listSep = StringHelper.GetListSeparator();
				if (listSep == ";")
				{
					if (e.KeyCode == Keys.Oemcomma && e.Shift)
					{
						suppressKeyPressEvent = true;
						tabMode = 1;
						autoSetDist = true;
					}
				}
				else
				if (listSep == ",")
				{
					if (e.KeyCode == Keys.Decimal && useListSepAsTab == 2 || e.KeyCode == Keys.Oemcomma && !e.Shift)
					{
						suppressKeyPressEvent = true;
						tabMode = 1;
						autoSetDist = true;
					}
				}
			}

			// next tab control
			if (tabMode == 0)
				if (e.KeyCode == Keys.Tab && e.Shift || e.KeyCode == Keys.Up || e.KeyCode == Keys.PageUp)
					tabMode = 2;
				else
				if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageDown)
					tabMode = 1;

			// Abstand behalten und dann zu x, y, oder z wechseln?
			if (tabMode != 0 && OnlyDistEnabled == 1)
			{
				// Tabbing away ends the distance-only phase; a separator press also copies the
				// distance into x and continues from x, so the next field after x receives focus.
				OnlyDistEnabled = -1;
				if (autoSetDist && propList.Count > PropX && propList[PropX].Active && propList[PropX].Editable)
				{
					propList[PropX].RealValue = Distance;
					sender = propList[PropX];
				}
			}

			// forward
			if (tabMode == 1)
			{
				// Uberprüfen ob xy auto 3d
				if (autoZ && autoSetDist)
				{
					// Pressing the separator in y while in a 2D mode switches to Cartesian3D,
					// remembers the old mode for FixedState and jumps straight to z.
					if (ShowMode == ShowMode.Cartesian || ShowMode == ShowMode.CartesianPolar)
					{
						if (propList.Count > PropY && propList[PropY].ValueFocused)
						{
							OldShowMode = ShowMode;
							ShowMode = ShowMode.Cartesian3D;

							if (propList.Count > PropZ)
								propList[PropZ].FocusValue();

							e.Handled = true;
							return;
						}
					}
				}
				
				// SelectNextControl walks by TabIndex with wrap-around, following the list order
				// set in CreatePropertyList.
				SelectNextControl((Control)sender, true, true, true, true);
				e.Handled = true;
			}
			else

			// backward
			if (tabMode == 2)
			{
				SelectNextControl((Control)sender, false, true, true, true);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Single letters jump to a field: lower case x, y and z select the relative mode and upper
		/// case the absolute one; d or r go to distance, a to angle, b or t to bottom/top. Enter
		/// confirms and Escape asks the host to fix.
		/// </summary>
		void TextBoxValueKeyPress(object sender, KeyPressEventArgs e)
		{
			// suppress?
			if (suppressKeyPressEvent)
			{
				// Consumes the character whose key KeyDown already used as a tab, and clears the
				// flag so only that one press is swallowed.
				suppressKeyPressEvent = false;
				e.Handled = true;
				return;
			}

			// x key
			if (e.KeyChar == 'x')
			{
				// The field's text is cleared and the cursor placed in it; values are not reset.
				SetPropertyMode("x", 0);
				SetPropertyText("x", "", true, false);
				e.Handled = true;
				return;
			}

			// X key
			if (e.KeyChar == 'X')
			{
				SetPropertyMode("x", 1);
				SetPropertyText("x", "", true, false);
				e.Handled = true;
				return;
			}

			// y key
			if (e.KeyChar == 'y')
			{
				SetPropertyMode("y", 0);
				SetPropertyText("y", "", true, false);
				e.Handled = true;
				return;
			}

			// Y key
			if (e.KeyChar == 'Y')
			{
				SetPropertyMode("y", 1);
				SetPropertyText("y", "", true, false);
				e.Handled = true;
				return;
			}

			// z key
			if (e.KeyChar == 'z')
			{
				// Überprüfen ob xy auto 3d
				if (autoZ)
				{
					// With autoZ, asking for z while in a 2D mode first switches to Cartesian3D so
					// the z field exists and is visible.
					if (ShowMode == ShowMode.Cartesian || ShowMode == ShowMode.CartesianPolar)
					{
						OldShowMode = ShowMode;
						ShowMode = ShowMode.Cartesian3D;
					}
				}

				SetPropertyMode("z", 0);
				SetPropertyText("z", "", true, false);
				e.Handled = true;
				return;
			}

			// Z key
			if (e.KeyChar == 'Z')
			{
				// Überprüfen ob xy auto 3d
				if (autoZ)
				{
					if (ShowMode == ShowMode.Cartesian || ShowMode == ShowMode.CartesianPolar)
					{
						OldShowMode = ShowMode;
						ShowMode = ShowMode.Cartesian3D;
					}
				}

				SetPropertyMode("z", 1);
				SetPropertyText("z", "", true, false);
				e.Handled = true;
				return;
			}

			// d or r key
			if (e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == 'r' || e.KeyChar == 'R')
			{
				// d and r share the distance field, which Radius mode relabels as the radius.
				SetPropertyText("dist", "", true, false);
				e.Handled = true;
				return;
			}

			// a key
			if (e.KeyChar == 'a' || e.KeyChar == 'A')
			{
				SetPropertyText("angle", "", true, false);
				e.Handled = true;
				return;
			}

			// b key
			if (e.KeyChar == 'b' || e.KeyChar == 'B')
			{
				SetPropertyText("bottomtop", "", true, false);
				e.Handled = true;
				return;
			}

			// t key
			if (e.KeyChar == 't' || e.KeyChar == 'T')
			{
				SetPropertyText("bottomtop", "", true, false);
				e.Handled = true;
				return;
			}

			// Enter key
			if (e.KeyChar == 13 || e.KeyChar == 10)
			{
				// Both carriage return and line feed confirm.
				Confirm();
				e.Handled = true;
				return;
			}

			// escape
			if (e.KeyChar == 27)
			{
				// Escape is not marked handled; the host receives a fix request with Fix 0.
				if (CallbackFix != null)
				{
					DotNetCallbackArgs args = new DotNetCallbackArgs();
					args.AddParam(new DotNetCallbackArgsParamInt32("Fix", 0));
					CallbackFix(this, args);
				}
			}
		}

		/// <summary>
		/// Remembers the field, runs UpdateOtherValues only when its value was modified, then
		/// clears the flag so the next focus loss without an edit does not recompute; the host is
		/// told about changes every time.
		/// </summary>
		void TextBoxValueLostFocus(object sender, EventArgs e)
		{
			// save last lost focus
			lastTextBoxValueLostFocus = (UserControlProperty)sender;

			// Update other values
			if (lastTextBoxValueLostFocus.ValueModified)
			{
				UpdateOtherValues(lastTextBoxValueLostFocus.Name);
				lastTextBoxValueLostFocus.ValueModified = false;
			}

			if (CallbackValuesChanged != null)
				CallbackValuesChanged(this, new DotNetCallbackArgs());
		}

		/// <summary>
		/// Newly locking a field keeps the first other locked field and unlocks every further one,
		/// so at most two fields stay locked. Example: x and distance locked, then angle locked,
		/// leaves x and angle. The form is then relaid and the host informed.
		/// </summary>
		void ButtonLockedClick(object sender, EventArgs e)
		{
			if (((UserControlProperty)sender).Locked)
			{
				int foundLocked = 0;
				foreach (UserControlProperty prop in propList)
					if (!object.ReferenceEquals(prop, sender) && prop.Locked)
					{
						foundLocked++;
						if (foundLocked > 1)
							prop.Locked = false;
					}
			}
			UpdateForm();

			if (CallbackValuesChanged != null)
				CallbackValuesChanged(this, new DotNetCallbackArgs());

			if (CallbackFix != null)
			{
				DotNetCallbackArgs args = new DotNetCallbackArgs();
				args.AddParam(new DotNetCallbackArgsParamInt32("Fix", 0));
				CallbackFix(this, args);
			}
		}

		/// <summary>
		/// Focusing the first field before Confirm makes the edited field lose focus, so its value
		/// is processed before the confirmation callback.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			FocusFirst();
			Confirm();
		}

		private void buttonOptions_Click(object sender, EventArgs e)
		{
			FocusFirst();
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Sets up a borderless window at 40 percent opacity without control box, min/max buttons
		/// or taskbar entry; the sizes here are placeholders that UpdateWindowRect replaces with
		/// the computed client size.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOptions = new utilUIDotNet.Controls.ControlFlatButton();
			this.buttonOK = new utilUIDotNet.Controls.ControlFlatButton();
			this.SuspendLayout();
			// 
			// buttonOptions
			// 
			this.buttonOptions.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.Off;
			this.buttonOptions.HorizontalOffset = 0;
			this.buttonOptions.Image = null;
			this.buttonOptions.Location = new System.Drawing.Point(12, 0);
			this.buttonOptions.Margin = new System.Windows.Forms.Padding(2);
			this.buttonOptions.Name = "buttonOptions";
			this.buttonOptions.Size = new System.Drawing.Size(12, 6);
			this.buttonOptions.Style = utilUIDotNet.Controls.ControlFlatButton.Styles.Normal;
			this.buttonOptions.TabIndex = 1;
			this.buttonOptions.TabStop = false;
			this.buttonOptions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.buttonOptions.TooltipText = "";
			this.buttonOptions.TransparentColor = System.Drawing.Color.Empty;
			this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.CheckedState = utilUIDotNet.Controls.ControlFlatButton.CheckedStates.Off;
			this.buttonOK.HorizontalOffset = 0;
			this.buttonOK.Image = null;
			this.buttonOK.Location = new System.Drawing.Point(0, 0);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(12, 6);
			this.buttonOK.Style = utilUIDotNet.Controls.ControlFlatButton.Styles.Normal;
			this.buttonOK.TabIndex = 0;
			this.buttonOK.TabStop = false;
			this.buttonOK.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.buttonOK.TooltipText = "";
			this.buttonOK.TransparentColor = System.Drawing.Color.Empty;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// FormInputAssistant
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(131, 23);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonOptions);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInputAssistant";
			this.Opacity = 0.4D;
			this.ShowInTaskbar = false;
			this.Text = "";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormInputAssistant_Paint);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
