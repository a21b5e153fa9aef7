/*
 * Maps a branch string to a Branche subclass. Null, empty or unrecognised values fall back to AR.
 */
namespace cadUIDotNet.Settings {
	using System;
	public class BrancheFactory {
		public static Branche GetBranche(string branche, string module) {
			if(string.IsNullOrEmpty(branche)) {
				return new AR();
			}
			// Checked before the exact matches, so any name starting with "viewer" in any case,
			// such as "ViewerAR", becomes a VIEWER that keeps the raw string and the module.
			if(branche.StartsWith("viewer", StringComparison.CurrentCultureIgnoreCase)) {
				return new VIEWER(branche, module);
			}
			if(string.Equals(branche, "ar", StringComparison.CurrentCultureIgnoreCase)) {
				return new AR();
			}
			if(string.Equals(branche, "me", StringComparison.CurrentCultureIgnoreCase)) {
				return new ME();
			}
			if(string.Equals(branche, "b2c", StringComparison.CurrentCultureIgnoreCase)) {
				return new B2C();
			}
			if(string.Equals(branche, "geo", StringComparison.CurrentCultureIgnoreCase)) {
				return new GEO();
			}
			return new AR();
		}
	}
}
