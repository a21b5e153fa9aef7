/*
 * Describes one downloadable build parsed from a server listing: name, language, branch, major and
 * minor, release stage and number, hotfix and date, plus a settable setup URL. IsNewerThan ranks
 * two builds of the same branch and major version one field at a time.
 */
namespace cadUIDotNet.Settings {
	using System;
	using System.Diagnostics.CodeAnalysis;
	public class EliteVersion {

		[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "Only suitable Name of enum.")]
		public enum eBranche {
			Unknown,
			ArUpdate,
			MeUpdate,
			B2CUpdate,
			ViewerUpdate
		};

		[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames",
										 Justification = "Only suitable Name of enum.")]
		public enum eRelease {
			Unknown,
			Test,
			Alpha,
			Beta,
			RX,
			RC,
			R
		};

		public EliteVersion(string name_, string language_, eBranche branche_, int major_, int minor_,
							eRelease release_, int releaseNumber_, int hotfixNumber_, DateTime date_) {
			this.m_sName = name_;
			this.m_Language = language_;
			this.m_Branche = branche_;
			this.m_iMajor = major_;
			this.m_iMinor = minor_;
			this.m_Release = release_;
			this.m_iReleaseNumber = releaseNumber_;
			this.m_HotfixNumber = hotfixNumber_;
			this.m_Date = date_;
			m_sExeFile = null;
		}

		private string m_sName;
		private readonly DateTime m_Date;

		private readonly string m_Language;
		private readonly eBranche m_Branche;
		public eBranche Branche {
			get {
				return m_Branche;
			}
		}
		private readonly int m_iMajor;
		private readonly int m_iMinor;
		private readonly eRelease m_Release;
		public eRelease Release {
			get {
				return m_Release;
			}
		}
		private readonly int m_iReleaseNumber;
		private readonly int m_HotfixNumber;
		private string m_sExeFile;

		public string Name { get { return m_sName; } }
		public DateTime Date { get { return m_Date; } }
		public string Language { get { return m_Language; } }
		public int Major { get { return m_iMajor; } }
		public int Minor { get { return m_iMinor; } }
		public int ReleaseNumber { get { return m_iReleaseNumber; } }
		public int HotfixNumber { get { return m_HotfixNumber; } }
		public string ExeFile {
			get {
				return m_sExeFile;
			}
			set {
				m_sExeFile = value;
			}
		}

		/// <summary>
		/// Compares minor, release stage, release number, hotfix and finally date, stopping at the
		/// first difference. A build of another branch or major version is never newer, and an
		/// identical build returns false. Example: 23.1 R2 HF3 against 23.1 R2 HF1 is newer at the
		/// hotfix step. Name and language play no part.
		/// </summary>
		public bool IsNewerThan(EliteVersion version) {
			// A null argument counts as older, which lets GetUpdate start its search with no best
			// candidate.
			if(version == null) {
				return true;
			}
			if(!Branche.Equals(version.Branche) || !Major.Equals(version.Major)) {
				return false;
			}
			if(Minor > version.Minor) {
				return true;
			}
			if(Minor < version.Minor) {
				return false;
			}
			if(Release > version.Release) {
				return true;
			}
			if(Release < version.Release) {
				return false;
			}
			if(ReleaseNumber > version.ReleaseNumber) {
				return true;
			}
			if(ReleaseNumber < version.ReleaseNumber) {
				return false;
			}
			if(HotfixNumber > version.HotfixNumber) {
				return true;
			}
			if(HotfixNumber < version.HotfixNumber) {
				return false;
			}
			return DateTime.Compare(m_Date, version.Date) > 0;
		}
	}
}
