using System;

namespace cadUIDotNet.Manager.Assembly
{
    /// <summary>
    /// One row of the external references dialog: the reference's name and path, when it was last
    /// loaded and when its file last changed, its state (OK, CHANGED, FAILED) and the action the
    /// user chose for it (NOTHING, RELOAD, REINTEGRATE).
    /// </summary>
    public class ControlAssemblyListViewItemData
    {
        // states
        public const int OK = 0;
        public const int CHANGED = 1;
        public const int FAILED = 2;

        // actions
        public const int NOTHING = 0;
        public const int RELOAD = 1;
        public const int REINTEGRATE = 2;

        public int State { get; set; }
        public int Action { get; set; }
        public bool Loaded { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public DateTime LastLoadTime { get; set; }
        public DateTime LastModTime { get; set; }
        public bool LastModTimeValid { get; set; }

        public string AssemblyState
        {
            get
            {
                switch (State)
                {
                    case CHANGED:
                        return "Changed";
                    case FAILED:
                        return "Failed";
                    default:
                        return "OK";
                }
            }
        }

        /// <summary>
        /// Empty while the reference is not loaded.
        /// </summary>
        public string LastLoadTimeString
        {
            get { return Loaded ? LastLoadTime.ToString() : ""; }
        }

        /// <summary>
        /// Empty while the file's date is not known.
        /// </summary>
        public string LastModTimeString
        {
            get { return LastModTimeValid ? LastModTime.ToString() : ""; }
        }
    }
}
