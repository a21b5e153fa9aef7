/*
 * Checks a development update server for a newer build of the running version. The constructor
 * builds the server listing URL once, from a registry override or a resource default plus version
 * and branch folders. IsUpdateAvailable parses the current version string. GetUpdate then fetches
 * and parses the listing through GetAvailableVersions and EliteVersionParser, and keeps the newest
 * build that IsNewerThan ranks above the current one. When the server cannot be reached or read,
 * the methods return null and put the reason in the info text.
 */
namespace cadUIDotNet.Settings {
	using CutilDotNet.Translation;
	using cadUIDotNet.Properties;
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	public class DevUpdateManager {

		public DevUpdateManager(string version, string branche) {
			string serverHost = null;
			// Any failure while reading the registry value, including a missing key, is swallowed,
			// so the resource default below is used.
			try {
				RegistryKey rootKey = Registry.CurrentUser.OpenSubKey("Software\\EVNEDEX\\ELITECAD");
				serverHost = (string)rootKey.GetValue("ECAD_DEVUPDATE_SERVER");
				rootKey.Close();
			} catch {}
			if(String.IsNullOrEmpty(serverHost)) {
				serverHost = Resources.URL_updateDefaultDevServer;
			}
			// branche must match a BrancheDict_ key exactly, because the indexer throws for any
			// other value; for example "me" adds the Mechanik folder.
			serverPath_ = string.Format("{0}dir={1}/{2}/HFs/Trunk",
										serverHost,
										VersionToPathString(version),
										BrancheDict_[branche]);
		}


		/// <summary>
		/// Removes every '0' character before adding the prefix; for example "2300" becomes
		/// "Version 23".
		/// </summary>
		private static string VersionToPathString(string version) {
			version = version.Replace("0", string.Empty);
			return string.Format("Version {0}", version);
		}

		// Prüft ob eine neuere Version online verfügbar ist.
		// RETURN:	EliteVersion mit dem entsprechenden Update, evtl. null wenn nichts verfügbar ist
		public EliteVersion IsUpdateAvailable(string currentVersion, out string info) {
			EliteVersion currentEliteVersion = EliteVersionParser.parseVersion(currentVersion);
			if(currentEliteVersion == null) {
				info = TrtMsg.Get(TrtMsg.Group.CAD, 11504, "Unbekannte Version");
				return null;
			}
			return GetUpdate(currentEliteVersion, out info);
		}

		// Holt alle verfügbaren Versionen
		private bool GetAvailableVersions(out List<EliteVersion> versions, out string info) {
			versions = null;
			if(string.IsNullOrEmpty(serverPath_)) {
				info = "Serverpfad nicht gültig";
				return false;
			}
			// Only WebException is caught, so a timeout after 5 s is reported in info, while other
			// exceptions propagate to the caller.
			try {
				WebRequest request = WebRequest.Create(serverPath_);
				request.Timeout = 5000; // [ms]
				string html;
				using(StreamReader versionReader = new StreamReader(request.GetResponse().GetResponseStream())) {
					html = versionReader.ReadToEnd();
				}
				if(string.IsNullOrEmpty(html)) {
					info = "Keine gültige Serverantwort";
					return false;
				}
				versions = EliteVersionParser.parseVersions(html);
				info = "";
				// A response with no parseable versions returns false with an empty info, which
				// GetUpdate still reports as a server failure.
				return versions != null && versions.Count > 0;
			} catch(WebException ex) {
				info = ex.Message;
				return false;
			}
		}

		// Liefert das neuste Update für die betreffende Version
		private EliteVersion GetUpdate(EliteVersion currentVersion, out string info) {
			info = TrtMsg.Get(TrtMsg.Group.CAD, 9154, "Es stehen keine neuen Updates zur Verfügung");
			// holt die aktuellen Versionen vom Server
			List<EliteVersion> availableVersions = null;
			string serverInfo = "";
			if(!GetAvailableVersions(out availableVersions, out serverInfo)) {
				info = string.Format("{0} - {1}", TrtMsg.Get(TrtMsg.Group.CAD, 11793, "Update fehlgeschlagen - Server nicht erreichbar"), serverInfo);
				return null;
			}
			EliteVersion latestVersion = null;
			foreach(EliteVersion eliteVersion in availableVersions) {
				// A candidate must share branch and major with the current version and beat the
				// best so far; a null latestVersion accepts the first qualifying one.
				if(eliteVersion == null || !eliteVersion.IsNewerThan(currentVersion) || !eliteVersion.IsNewerThan(latestVersion)) {
					continue;
				}
				latestVersion = eliteVersion;
				// create the url to the setup
				eliteVersion.ExeFile = string.Format("{0}/&file={1}.exe", serverPath_, eliteVersion.Name);
				info = string.Format("{0} {1}", TrtMsg.Get(TrtMsg.Group.CAD, 11403, "Ein neues Update ist verfügbar."), eliteVersion.Name);
			}
			return latestVersion;
		}

		private readonly Dictionary<string, string> BrancheDict_ = new Dictionary<string, string> {
			{ "ar", "Architektur" },
			{ "me", "Mechanik" },
			{ "viewer", "Viewer" },
			{ "viewerar", "Viewer" },
			{ "viewerme", "Viewer" },
			{ "b2c", "BIM2COST" },
		};
		private readonly string serverPath_;
	}
}
