using cadUIDotNet.Settings;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class BrancheTests
	{
		private const string News = "http://localhost:8770/news/de/";
		private const string TestNews = "http://localhost:8770/newstest/en/";
		private const string Info = "http://localhost:8770/info/";

		/// <summary>
		/// Rows with an empty or unknown edition ("", "cam") expect the same results as "ar". Only
		/// "geo" expects no second training path and a custom help file.
		/// </summary>
		[Theory]
		[InlineData("ar", "pro", "ar", "ar", "C:\\u\\1400\\doc\\de\\training\\ar\\", "de_at\\", News + "ar", TestNews + "ar", Info + "ar/de", null)]
		[InlineData("ME", "pro", "me", "me", "C:\\u\\1400\\doc\\de\\training\\me\\", "de_at\\", News + "me", TestNews + "me", Info + "me/de", null)]
		[InlineData("b2c", "pro", "b2c", "b2c", "C:\\u\\1400\\doc\\de\\gbr\\arcalc\\", "de_at\\", News + "b2c", TestNews + "b2c", Info + "b2c/de", null)]
		[InlineData("geo", "pro", "geo", "ar", "C:\\u\\1400\\doc\\de\\geo", null, News + "geo", TestNews + "geo", Info + "ar/de", "C:\\u\\1400\\geo\\doc\\help\\index.htm")]
		[InlineData("viewerar", "free", "viewer", "viewer", "C:\\u\\1400\\doc\\de\\training\\viewer\\", "free\\", News + "viewerar/free", TestNews + "viewerar/free", Info + "ar/de", null)]
		[InlineData("Viewerme", "style", "viewer", "viewer", "C:\\u\\1400\\doc\\de\\training\\viewer\\", "style\\", News + "viewerme/style", TestNews + "viewerme/style", Info + "me/de", null)]
		[InlineData("", null, "ar", "ar", "C:\\u\\1400\\doc\\de\\training\\ar\\", "de_at\\", News + "ar", TestNews + "ar", Info + "ar/de", null)]
		[InlineData("cam", "pro", "ar", "ar", "C:\\u\\1400\\doc\\de\\training\\ar\\", "de_at\\", News + "ar", TestNews + "ar", Info + "ar/de", null)]
		public void EachEditionHasItsPathsAndAddresses(string edition, string module, string name, string branchePath, string training, string secondTraining,
			string news, string testNewsWithoutLanguage, string defaultNews, string customHelp)
		{
			Branche branche = BrancheFactory.GetBranche(edition, module);
			Assert.Equal(name, branche.ToString());
			Assert.Equal(branchePath, branche.GetBranchePath());
			Assert.Equal(training, branche.GetTrainingPath("C:\\u", "1400", "de"));
			Assert.Equal(secondTraining, branche.GetSecondTrainingPath("de", "at"));
			Assert.Equal(news, branche.GetNewsUrl("de", false));
			// The test address is asked for without a language, and every row expects it to end up
			// under "en".
			Assert.Equal(testNewsWithoutLanguage, branche.GetNewsUrl(null, true));
			Assert.Equal(defaultNews, branche.GetDefaultNewsUrl("de"));
			Assert.Equal("file://C:\\u\\1400\\cad\\glob\\dflt\\welcome_screen_default.png", branche.GetDefaultNewsPageImage("C:\\u", "1400"));
			// The marker shows whether UseCustomHelp wrote the path. When it returns false, help
			// must still hold the marker.
			string help = "unchanged";
			Assert.Equal(customHelp != null, branche.UseCustomHelp("C:\\u", "1400", ref help));
			Assert.Equal(customHelp ?? "unchanged", help);
		}
	}
}
