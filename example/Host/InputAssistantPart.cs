using System;
using System.Globalization;
using System.Windows.Forms;
using cadUIDotNet.InputAssistant;
using CutilDotNet.Helper;
using CutilDotNet.Types;
using CutilDotNet.Util;

namespace Host
{
	/// <summary>
	/// inputassistant [mode=CartesianPolar|Cartesian|Cartesian3D|Cartesian3DAndDistance|Polar|Distance|Radius|Angle|Bottom|Top|Info]
	///                [cursor=X,Y,Z] [last=X,Y,Z] [center=X,Y,Z] [radius=R] [unit=rad|deg|gon] [captions=true|false] [at=X,Y]
	/// </summary>
	public static class InputAssistantPart
	{
		public static Form Create(string[] args)
		{
			var o = Program.Options(args);
			var form = new FormInputAssistant();
			Program.SubscribeAll(form, (name, a) => Answer(form, name, a));
			Point3DF at = Point(o.Get("at", "100,100"));
			form.UpdateWindowRect((int)at.X, (int)at.Y, 0, 0);
			// As in the CAD program the assistant is on screen while it tracks.
			form.Show();
			form.ShowMode = (ShowMode)Enum.Parse(typeof(ShowMode), o.Get("mode", "CartesianPolar"), true);
			form.AngleUnit = o.Get("unit", "rad");
			form.ShowPropertyCaptions = o.Get("captions", "true") == "true";
			form.UpdateContent(Point(o.Get("cursor", "0,0,0")), Point(o.Get("last", "0,0,0")), Point(o.Get("center", "0,0,0")), double.Parse(o.Get("radius", "0"), CultureInfo.InvariantCulture));
			form.FixedState = true;
			return form;
		}

		private static Point3DF Point(string text)
		{
			string[] xyz = (text + ",0,0").Split(',');
			return new Point3DF(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
		}

		/// <summary>What the CAD program does with the assistant's calls.</summary>
		private static void Answer(FormInputAssistant form, string name, DotNetCallbackArgs args)
		{
			switch (name)
			{
				case "CallbackCalculate":
					// The CAD program computes the typed text; this host reads a plain number.
					StringHelper.StringToDoubleTol(((DotNetCallbackArgsParamString)args.GetParamByName("Text")).Value, out double value);
					args.AddParam(new DotNetCallbackArgsParamReal("Result", value));
					args.Handled = true;
					break;
				case "CallbackConfirmed":
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
						"Values DeltaX={0} DeltaY={1} DeltaZ={2} Distance={3} Angle={4} BottomTop={5} LockedDeltaX={6} LockedDeltaY={7} LockedDeltaZ={8} LockedDistance={9} LockedAngle={10} LastEditField={11}",
						form.DeltaX, form.DeltaY, form.DeltaZ, form.Distance, form.Angle, form.BottomTop, form.LockedDeltaX, form.LockedDeltaY, form.LockedDeltaZ, form.LockedDistance, form.LockedAngle, form.LastEditField));
					Console.Out.Flush();
					// The point is taken: the CAD program leaves the typing state.
					form.FixedState = false;
					break;
			}
		}
	}
}
