/*
 * Welcome-screen branch settings for the geo variant. It hides recent files, projects, sample
 * files and news, and reuses the architecture branch path and news URL.
 */
namespace cadUIDotNet.Settings {
	using cadUIDotNet.Properties;
	using System.Drawing;

	public class GEO : Branche {
		public GEO() {
			BrancheStr = "geo";
		}
		public override void InitPageMain(FormWelcomeScreen form) {
			form.InitPageRecentlyUsedFiles(false);
			form.SetProjectControlsVisible(false);
			form.SetHotline(Resources.URL_hotline_geo);
			form.InitPageCourses("CAD#11487#Dokumentation", false);
			form.SetSampleFilesVisible(false);
			form.SetNewsBrowser(false);
			form.SetHeaderText("CAD#11412#Willkommen bei GEOPAC für ELITECAD!");
			form.CenterBackgroundImage(true);
			form.AdjustHeader();
		}
		public override Bitmap GetLogo() {
			return Resources.EliteCAD_GEO_logo;
		}
		public override string GetDefaultNewsUrl(string language) {
			return string.Format(Resources.URL_InfoAR, language);
		}
		public override string GetBranchePath() {
			return "ar";
		}
		public override string GetTrainingPath(string path, string version, string language) {
			// Always uses the de documentation folder; the language argument is not used.
			return string.Format("{0}\\{1}\\doc\\de\\{2}", path, version, BrancheStr);
		}
		public override string GetSecondTrainingPath(string language, string area) {
			return null;
		}
		/// <summary>
		/// Always returns true, pointing at the help index under the version's geo folder.
		/// </summary>
		public override bool UseCustomHelp(string path, string version, ref string outHelpPath) {
			outHelpPath = string.Format("{0}\\{1}\\{2}\\doc\\help\\index.htm", path, version, BrancheStr);
			return true;
		}
	}
}
