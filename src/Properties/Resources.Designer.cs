//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx.
//------------------------------------------------------------------------------
namespace cadUIDotNet.Properties {

	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if(ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::System.Resources.ResourceManager("cadUIDotNet.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		internal static string URL_InfoAR => ResourceManager.GetString("URL_InfoAR", Culture);
		internal static string URL_InfoME => ResourceManager.GetString("URL_InfoME", Culture);
		internal static string URL_InfoB2C => ResourceManager.GetString("URL_InfoB2C", Culture);
		internal static string URL_hotline => ResourceManager.GetString("URL_hotline", Culture);
		internal static string URL_hotline_geo => ResourceManager.GetString("URL_hotline_geo", Culture);
		internal static string URL_newsBase => ResourceManager.GetString("URL_newsBase", Culture);
		internal static string URL_newsTest => ResourceManager.GetString("URL_newsTest", Culture);
		internal static string URL_updateServer => ResourceManager.GetString("URL_updateServer", Culture);
		internal static string URL_updateServerTest => ResourceManager.GetString("URL_updateServerTest", Culture);
		internal static string URL_updateDefaultDevServer => ResourceManager.GetString("URL_updateDefaultDevServer", Culture);
		internal static string defaultNewsPage => ResourceManager.GetString("defaultNewsPage", Culture);
		internal static string templatePage => ResourceManager.GetString("templatePage", Culture);

		internal static global::System.Drawing.Bitmap DWG => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DWG", Culture);
		internal static global::System.Drawing.Bitmap DWG48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DWG48", Culture);
		internal static global::System.Drawing.Bitmap DWG540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DWG540", Culture);
		internal static global::System.Drawing.Bitmap DXF => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DXF", Culture);
		internal static global::System.Drawing.Bitmap DXF48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DXF48", Culture);
		internal static global::System.Drawing.Bitmap DXF540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DXF540", Culture);
		internal static global::System.Drawing.Bitmap ELITE => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITE", Culture);
		internal static global::System.Drawing.Bitmap ELITE48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITE48", Culture);
		internal static global::System.Drawing.Bitmap ELITE540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITE540", Culture);
		internal static global::System.Drawing.Bitmap ELITECAD_BimViewer => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITECAD_BimViewer", Culture);
		internal static global::System.Drawing.Bitmap ELITECAD_FreeViewer => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITECAD_FreeViewer", Culture);
		internal static global::System.Drawing.Bitmap ELITECAD_ProViewer => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITECAD_ProViewer", Culture);
		internal static global::System.Drawing.Bitmap ELITECAD_StyleViewer => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ELITECAD_StyleViewer", Culture);
		internal static global::System.Drawing.Bitmap EliteCAD_B2C_logo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("EliteCAD_B2C_logo", Culture);
		internal static global::System.Drawing.Bitmap EliteCAD_GEO_logo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("EliteCAD_GEO_logo", Culture);
		internal static global::System.Drawing.Bitmap EliteCAD_ME_logo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("EliteCAD_ME_logo", Culture);
		internal static global::System.Drawing.Bitmap EliteCAD_logo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("EliteCAD_logo", Culture);
		internal static global::System.Drawing.Bitmap IFC => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IFC", Culture);
		internal static global::System.Drawing.Bitmap IFC48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IFC48", Culture);
		internal static global::System.Drawing.Bitmap IFC540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IFC540", Culture);
		internal static global::System.Drawing.Bitmap IMAGE => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IMAGE", Culture);
		internal static global::System.Drawing.Bitmap IMAGE48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IMAGE48", Culture);
		internal static global::System.Drawing.Bitmap IMAGE540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IMAGE540", Culture);
		internal static global::System.Drawing.Bitmap INTERFACES => (global::System.Drawing.Bitmap)ResourceManager.GetObject("INTERFACES", Culture);
		internal static global::System.Drawing.Bitmap INTERFACES48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("INTERFACES48", Culture);
		internal static global::System.Drawing.Bitmap INTERFACES540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("INTERFACES540", Culture);
		internal static global::System.Drawing.Bitmap PDF => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PDF", Culture);
		internal static global::System.Drawing.Bitmap PDF48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PDF48", Culture);
		internal static global::System.Drawing.Bitmap PDF540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PDF540", Culture);
		internal static global::System.Drawing.Bitmap SKP => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SKP", Culture);
		internal static global::System.Drawing.Bitmap SKP48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SKP48", Culture);
		internal static global::System.Drawing.Bitmap SKP540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SKP540", Culture);
		internal static global::System.Drawing.Bitmap UNKNOWN => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UNKNOWN", Culture);
		internal static global::System.Drawing.Bitmap UNKNOWN48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UNKNOWN48", Culture);
		internal static global::System.Drawing.Bitmap UNKNOWN540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UNKNOWN540", Culture);
		internal static global::System.Drawing.Bitmap VECTOR => (global::System.Drawing.Bitmap)ResourceManager.GetObject("VECTOR", Culture);
		internal static global::System.Drawing.Bitmap VECTOR48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("VECTOR48", Culture);
		internal static global::System.Drawing.Bitmap VECTOR540 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("VECTOR540", Culture);
		internal static global::System.Drawing.Bitmap clean_up => (global::System.Drawing.Bitmap)ResourceManager.GetObject("clean_up", Culture);
		internal static global::System.Drawing.Bitmap clean_up48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("clean_up48", Culture);
		internal static global::System.Drawing.Bitmap examples => (global::System.Drawing.Bitmap)ResourceManager.GetObject("examples", Culture);
		internal static global::System.Drawing.Bitmap examples48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("examples48", Culture);
		internal static global::System.Drawing.Bitmap help => (global::System.Drawing.Bitmap)ResourceManager.GetObject("help", Culture);
		internal static global::System.Drawing.Bitmap help48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("help48", Culture);
		internal static global::System.Drawing.Bitmap hotline => (global::System.Drawing.Bitmap)ResourceManager.GetObject("hotline", Culture);
		internal static global::System.Drawing.Bitmap hotline48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("hotline48", Culture);
		internal static global::System.Drawing.Bitmap innovations => (global::System.Drawing.Bitmap)ResourceManager.GetObject("innovations", Culture);
		internal static global::System.Drawing.Bitmap innovations48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("innovations48", Culture);
		internal static global::System.Drawing.Bitmap list => (global::System.Drawing.Bitmap)ResourceManager.GetObject("list", Culture);
		internal static global::System.Drawing.Bitmap list48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("list48", Culture);
		internal static global::System.Drawing.Bitmap tile => (global::System.Drawing.Bitmap)ResourceManager.GetObject("tile", Culture);
		internal static global::System.Drawing.Bitmap tile48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("tile48", Culture);
	}
}
