/*
 * Drives the coordinate input assistant through simulated keys and clicks, and checks what it
 * shows, stores and reports. Open builds every form the same way and records the ValuesChanged,
 * Confirmed and Fix callbacks in a list that each test reads and clears between steps. Type, Tab
 * and Raise send keyboard and click events through the protected Control methods by reflection.
 * Shown values are compared as text made by Num, so expected and displayed numbers share the
 * current-culture format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.InputAssistant;
using CutilDotNet.Types;
using CutilDotNet.Util;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class InputAssistantTests
	{
		/// <summary>Opens the assistant as the CAD program does: shown, tracking, then fixed for typing.</summary>
		private static FormInputAssistant Open(List<string> calls, Point3DF cursor, Point3DF last, double radius = 0, ShowMode mode = ShowMode.CartesianPolar)
		{
			var form = new FormInputAssistant();
			// Answers each calculation request by parsing the Text parameter as a number in the
			// current culture and returning it as Result; text that does not parse gives 0,
			// because TryParse sets the out value to 0 on failure.
			form.CallbackCalculate += (s, a) =>
			{
				double.TryParse(((DotNetCallbackArgsParamString)a.GetParamByName("Text")).Value, NumberStyles.Float, CultureInfo.CurrentCulture, out double value);
				a.AddParam(new DotNetCallbackArgsParamReal("Result", value));
				a.Handled = true;
			};
			form.CallbackValuesChanged += (s, a) => calls.Add("ValuesChanged");
			form.CallbackConfirmed += (s, a) => calls.Add("Confirmed");
			// The text comes from the args' ToString, which the lock tests expect to read "Fix
			// Fix=0".
			form.CallbackFix += (s, a) => calls.Add("Fix " + a);
			form.UpdateWindowRect(10, 10, 0, 0);
			form.Show();
			form.ShowMode = mode;
			// The last argument is the arc radius: 0 measures straight from the last point, and a
			// positive radius measures distance and angle along the arc, as the radius-2 cases
			// show.
			form.UpdateContent(cursor, last, new Point3DF(), radius);
			form.FixedState = true;
			Ui.Pump();
			return form;
		}

		private static UserControlProperty Row(Form form, string name)
		{
			// Single throws unless exactly one row has the name, so a renamed or duplicated row
			// fails loudly.
			return WelcomeScreenTests.Find<UserControlProperty>(form).Single(p => p.Name == name);
		}

		private static TextBox Box(UserControlProperty row)
		{
			return WelcomeScreenTests.Find<TextBox>(row).Single();
		}

		private static Control Button(UserControlProperty row, string name)
		{
			// The indexer returns null when the row has no child of that name.
			return row.Controls[name];
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// The lookup passes the exact EventArgs type, so the OnKeyPress, OnKeyDown or OnClick
			// overload taking that argument is found.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
			Ui.Pump();
		}

		/// <summary>Types the keys into the row's box as the keyboard would: a key nobody handles goes into the text.</summary>
		private static void Type(UserControlProperty row, string keys)
		{
			TextBox box = Box(row);
			foreach (char c in keys)
			{
				var e = new KeyPressEventArgs(c);
				Raise(box, "OnKeyPress", e);
				if (!e.Handled && c >= ' ')
					box.SelectedText = c.ToString();
			}
		}

		private static void Tab(UserControlProperty row)
		{
			// Tab is what the tests use to commit a typed value and trigger recomputation of the
			// other rows.
			Raise(Box(row), "OnKeyDown", new KeyEventArgs(Keys.Tab));
		}

		private static string Num(double value)
		{
			// Two decimals, so 3 shows as "3.00" with a point or a comma depending on the culture.
			return value.ToString("0.00", CultureInfo.CurrentCulture);
		}

		[Theory]
		[InlineData(0, 3, 4, 5, 0.9273)]               // straight: distance and angle of the deltas
		[InlineData(2, -2, 2, Math.PI, Math.PI / 2)]    // on the arc: arc length and swept angle
		public void TrackingShowsTheDeltasDistanceAndAngle(double radius, double dx, double dy, double dist, double angle)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				Point3DF last = new Point3DF(2, 0, 0);
				// Straight case: last (2,0), cursor (5,4), so the deltas are 3 and 4, the distance
				// is 5 and the angle is atan2(4,3) ≈ 0.9273. Arc case: cursor (0,2) on radius 2
				// sweeps π/2, so the arc length is 2·π/2 = π.
				FormInputAssistant form = Open(calls, new Point3DF((float)(2 + dx), (float)dy, 0), last, radius);
				Assert.Equal(Num(dx), Box(Row(form, "x")).Text);
				Assert.Equal(Num(dy), Box(Row(form, "y")).Text);
				Assert.Equal(Num(dist), Box(Row(form, "dist")).Text);
				Assert.Equal(angle, form.Angle, 4);
				form.Dispose();
			});
		}

		[Fact]
		public void EnteringAValueRecomputesTheOthersAndEnterConfirms()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(3, 4, 0), new Point3DF());
				UserControlProperty x = Row(form, "x");
				Box(x).Focus();
				Box(x).SelectAll();
				// The selection makes the typed 8 replace the shown 3.
				Type(x, "8");
				Tab(x);
				// With x now 8 and y still 4, the distance becomes √(64+16) = √80.
				Assert.Equal(Num(Math.Sqrt(80)), Box(Row(form, "dist")).Text);
				Assert.Contains("ValuesChanged", calls);
				calls.Clear();
				// Enter in the y row confirms the values and makes y the last edited field, while
				// x keeps the committed 8.
				Type(Row(form, "y"), "\r");
				Assert.Equal("Confirmed", calls.Last());
				Assert.Equal(8, form.DeltaX, 6);
				Assert.Equal("y", form.LastEditField);
				calls.Clear();
				// The OK button must raise exactly one more Confirmed.
				Raise(form.Controls["buttonOK"], "OnClick", EventArgs.Empty);
				Assert.Equal(new[] { "Confirmed" }, calls.Where(c => c == "Confirmed"));
				form.Dispose();
			});
		}

		[Fact]
		public void IconAndCoordinateKeysSwitchBetweenRelativeAndAbsolute()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(13, 24, 0), new Point3DF(10, 20, 0));
				UserControlProperty x = Row(form, "x");
				// The icon switches x to absolute, so it shows the cursor's 13 instead of the
				// delta 3.
				Raise(Button(x, "buttonIcon"), "OnClick", EventArgs.Empty);
				Assert.Equal(Num(13), Box(x).Text);
				// Lower-case x on the x row returns it to relative mode 0.
				Type(x, "x");
				Assert.Equal(0, x.PropertyMode);
				// Upper-case Y jumps to the y row in absolute mode 1 with an empty box.
				Type(x, "Y");
				UserControlProperty y = Row(form, "y");
				Assert.Equal(1, y.PropertyMode);
				Assert.Equal("", Box(y).Text);
				Type(y, "30");
				Tab(y);
				// The absolute 30 minus the reference 20 is stored as a delta of 10, while the box
				// keeps showing 30.
				Assert.Equal(10, form.DeltaY, 6);
				Assert.Equal(Num(30), Box(y).Text);
				form.Dispose();
			});
		}

		[Fact]
		public void LocksKeepTheirValueBindTheRecomputationAndReportFix()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(3, 4, 0), new Point3DF());
				UserControlProperty dist = Row(form, "dist");
				// The key l locks the distance at its current 5 and reports Fix.
				Type(dist, "l");
				Assert.True(form.LockedDistance);
				Assert.Equal("Fix Fix=0", calls.Last());
				// A new cursor at distance 10 leaves the locked distance at 5.
				form.UpdateContent(new Point3DF(6, 8, 0), new Point3DF(), new Point3DF(), 0);
				Assert.Equal(5, form.Distance, 6);
				UserControlProperty x = Row(form, "x");
				Box(x).Focus();
				Box(x).SelectAll();
				Type(x, "4");
				Tab(x);
				// With the distance held at 5 and x typed as 4, y follows as √(25−16) = 3.
				Assert.Equal(3, form.DeltaY, 6);
				calls.Clear();
				// Escape must report Fix exactly once and nothing else.
				Type(x, "\u001b");
				Assert.Equal(new[] { "Fix Fix=0" }, calls);
				form.Dispose();
			});
		}

		[Fact]
		public void ALockedAngleTypedOnTheArcGivesItsArcLength()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(0, 2, 0), new Point3DF(2, 0, 0), 2);
				UserControlProperty angle = Row(form, "angle");
				Box(angle).Focus();
				Type(angle, "l");
				Box(angle).SelectAll();
				// On radius 2, a locked angle of 0.5 gives the arc length 2 × 0.5 = 1.
				Type(angle, Num(0.5));
				Tab(angle);
				Assert.Equal(1, form.Distance, 6);
				form.Dispose();
			});
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void CaptionsAndLocksSetBeforeShowingAreShownAndPlacedAsSet(bool shown)
		{
			Ui.Run(() =>
			{
				var form = new FormInputAssistant();
				form.ShowPropertyCaptions = true;
				form.FixedState = true;
				// Both properties are set true and then to the tested value before Show, so the
				// form must show the last value set.
				form.ShowPropertyCaptions = shown;
				form.FixedState = shown;
				form.Show();
				Ui.Pump();
				UserControlProperty x = Row(form, "x");
				Control caption = Button(x, "buttonCaption"), lockButton = Button(x, "buttonLock");
				Assert.Equal(shown, caption.Visible);
				Assert.Equal(shown, lockButton.Visible);
				// A hidden caption takes no room: the box starts where the caption would, and the
				// row ends at the lock button's left edge.
				Assert.Equal(shown ? caption.Right : caption.Left, Box(x).Left);
				Assert.Equal(WelcomeScreenTests.Find<Label>(x).Single().Right, lockButton.Left);
				Assert.Equal(shown ? lockButton.Right : lockButton.Left, x.Width);
				form.Dispose();
			});
		}

		[Fact]
		public void AtMostTwoRowsStayLocked()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(3, 4, 0), new Point3DF());
				// After x, y and dist are locked in that order, x and dist stay locked and y is
				// released.
				foreach (string name in new[] { "x", "y", "dist" })
					Raise(Button(Row(form, name), "buttonLock"), "OnClick", EventArgs.Empty);
				Assert.True(form.LockedDeltaX);
				Assert.False(form.LockedDeltaY);
				Assert.True(form.LockedDistance);
				form.Dispose();
			});
		}

		[Theory]
		[InlineData(ShowMode.CartesianPolar, 'd', "dist")]
		[InlineData(ShowMode.CartesianPolar, 'r', "dist")]
		[InlineData(ShowMode.CartesianPolar, 'a', "angle")]
		[InlineData(ShowMode.Bottom, 'b', "bottomtop")]
		[InlineData(ShowMode.Top, 't', "bottomtop")]
		public void FieldKeysJumpToTheirEmptiedRow(ShowMode mode, char key, string row)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(3, 4, 0), new Point3DF(), 0, mode);
				// Gives the bottom/top row a value, so the test can see that a field key empties
				// it.
				form.BottomTop = 2;
				// The key goes to whichever row is active, not to the target row.
				Type(WelcomeScreenTests.Find<UserControlProperty>(form).First(p => p.Active), key.ToString());
				Assert.True(Row(form, row).ValueFocused);
				Assert.Equal("", Box(Row(form, row)).Text);
				form.Dispose();
			});
		}

		[Fact]
		public void ZSwitchesTo3DUntilTheFixedStateEnds()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormInputAssistant form = Open(calls, new Point3DF(3, 4, 0), new Point3DF());
				Type(Row(form, "x"), "z");
				Assert.Equal(ShowMode.Cartesian3D, form.ShowMode);
				Assert.True(Row(form, "z").ValueFocused);
				// Ending the fixed state returns from Cartesian3D to the mode set at opening.
				form.FixedState = false;
				Assert.Equal(ShowMode.CartesianPolar, form.ShowMode);
				form.Dispose();
			});
		}

		[Theory]
		[InlineData("x", "", 1, "105", 5)]                 // absolute: the reference is taken off
		[InlineData("x", "", 0, "105", 105)]               // relative: kept as typed
		[InlineData("angle", "deg", 0, "90", Math.PI / 2)]
		[InlineData("angle", "gon", 0, "100", Math.PI / 2)]
		[InlineData("angle", "rad", 0, "1.5", 1.5)]
		public void TypedValuesAreStoredRelativeAndInRadians(string name, string unit, int mode, string text, double stored)
		{
			Ui.Run(() =>
			{
				using (var row = new UserControlProperty { Name = name })
				{
					row.RealValueUnit = unit;
					// 100 is the reference: in absolute mode 1, "105" is stored as 105 − 100 = 5;
					// in relative mode 0 it is stored as 105.
					row.RealValueDelta = 100;
					row.PropertyMode = mode;
					row.StringValue = text;
					row.UpdateValue();
					Assert.Equal(stored, row.RealValue, 6);
				}
			});
		}

		[Theory]
		[InlineData(0, 4, 0, 4)]             // straight: 4 along the angle of 90°
		[InlineData(2, Math.PI, -2, 2)]      // on the arc of radius 2 from (2,0): a quarter turn ends at (0,2)
		public void DistanceIsTakenStraightOrAlongTheArc(double radius, double dist, double dx, double dy)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				// Last (2,0), cursor (2,2): straight, 4 along 90° gives (0,4); on radius 2, an arc
				// length of π sweeps π/2 and ends at (0,2), a delta of (−2,2).
				FormInputAssistant form = Open(calls, new Point3DF(2, 2, 0), new Point3DF(2, 0, 0), radius);
				form.Distance = dist;
				form.UpdateOtherValues("dist");
				Assert.Equal(dx, form.DeltaX, 6);
				Assert.Equal(dy, form.DeltaY, 6);
				form.Dispose();
			});
		}
	}
}
