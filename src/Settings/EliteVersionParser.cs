/*
 * Turns text such as a server directory listing into EliteVersion objects. parseVersions finds
 * every regex match, builds an object from its named groups through
 * CreateEliteVersionFromVersionString, and drops matches that fail validation or repeat.
 * parseVersion runs the same steps on a single version string and keeps the first result.
 */
namespace cadUIDotNet.Settings {
	using CutilDotNet.Helper;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using static cadUIDotNet.Settings.EliteVersion;
	public abstract class EliteVersionParser {
		/// <summary>
		/// Returns null when the branch is not an eBranche name, major is missing or not positive,
		/// the release is not an eRelease name, the date fails to parse or the name is empty. A
		/// missing minor, release number or hotfix becomes 0.
		/// </summary>
		public static EliteVersion CreateEliteVersionFromVersionString(Match match) {
			string language = match.Groups["lang"].Value;
			string brancheString = match.Groups["branche"].Value;
			eBranche branche = eBranche.Unknown;
			if(!Enum.TryParse(brancheString, true, out branche)) {
				return null;
			}
			int major = 0;
			if(!int.TryParse(match.Groups["major"].Value, out major) || major <= 0) {
				return null;
			}
			int minor = 0;
			string minorString = match.Groups["minor"].Value;
			if(!string.IsNullOrEmpty(minorString)) {
				int.TryParse(minorString, out minor);
			}
			string releaseString = match.Groups["release"].Value;
			eRelease release = eRelease.Unknown;
			if(!Enum.TryParse(releaseString, true, out release)) {
				return null;
			}
			int releaseNumber = 0;
			if(match.Groups["releaseNumber"].Length > 0) {
				if(!int.TryParse(match.Groups["releaseNumber"].Value, out releaseNumber)) {
					return null;
				}
			}
			int hotfix = 0;
			string hotfixString = match.Groups["hotfix"].Value;
			if(!string.IsNullOrEmpty(hotfixString)) {
				int.TryParse(hotfixString, out hotfix);
			}
			DateTime date;
			if(!StringHelper.StringToDateTimeWithCulture(match.Groups["date"].Value, out date)) {
				return null;
			}
			string name = match.Groups["name"].Value;
			if(string.IsNullOrEmpty(name)) {
				return null;
			}
			return new EliteVersion(name, language, branche, major, minor, release, releaseNumber, hotfix, date);
		}

		public static EliteVersion parseVersion(string text) {
			List<EliteVersion> eliteVersions = parseVersions(text);
			// Returns null when nothing in the text parses.
			return eliteVersions.Count > 0 ? eliteVersions.First() : null;
		}


		// Parst aus den übergebenen Zeilen alle gültigen EliteVersions heraus
		//	ohne eine Prüfung auf vorhandensein der Dateien
		// PARAMETER:
		//		text:		alle Zeilen
		// RETURN:			evtl. erzeugte EliteVersions
		public static List<EliteVersion> parseVersions(string text) {
			// An optional letters-and-slash language prefix comes before the name group. The name
			// group holds branch, major, optional .minor, _release with an optional number, an
			// optional HF hotfix, and a braced four-two-two digit date. For example
			// "ArUpdate23.1_R2_HF3_" followed by a braced date yields branch ArUpdate, major 23,
			// minor 1, release R, number 2 and hotfix 3.
			Regex regex = new Regex(@"((?<lang>[a-zA-Z]+)\/)?(?<name>(?<branche>[a-zA-Z]+(\d+)?[a-zA-Z]+)(?<major>\d+)(\.(?<minor>\d+))?_(?<release>[a-zA-Z]+)(?<releaseNumber>\d+)?_(HF(?<hotfix>\d+)_)?{(?<date>\d{4}-\d{2}-\d{2})})");
			MatchCollection matches = regex.Matches(text);

			// Keyed by the full matched text, including the language prefix. A build listed twice
			// is kept once, but the same name under different prefixes gives separate entries.
			Dictionary<string, EliteVersion> eliteVersions = new Dictionary<string, EliteVersion>();
			foreach(Match match in matches) {
				if(!(match != null && match.Success && !eliteVersions.ContainsKey(match.ToString()))) {
					continue;
				}
				EliteVersion eliteVersion = CreateEliteVersionFromVersionString(match);
				if(eliteVersion != null) {
					eliteVersions.Add(match.ToString(), eliteVersion);
				}
			}
			return eliteVersions.Values.ToList();
		}
	}
}
