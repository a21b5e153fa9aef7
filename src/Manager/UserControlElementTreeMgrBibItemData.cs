/*
 * Holds the state behind one file browser item: the root folder, a file filter, whether to browse
 * that folder or show recently loaded files, and lists of recent files and extra path nodes.
 * RootPath and ShowFilesFromRootPath raise ValueChanged on every assignment, even an unchanged
 * one, unless DisableValueChangedEvent is set; FileFilter and the two lists change silently.
 * GenerateControl supplies the UserControlElementTreeMgrBibItem that reads this data, and
 * LoadControl sizes it to the parent element.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager
{
    public class UserControlElementTreeMgrBibItemData : UserControlElementTreeItemData
    {
        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// While true, the two notifying setters store their value without raising ValueChanged.
        /// This allows several fields to be filled without one event per field.
        /// </summary>
        private bool disableValueChangedEvent;
        private string rootPath;
        private string fileFilter;
        private bool showFilesFromRootPath;
        private System.Collections.Generic.List<string> lruFiles;
        private System.Collections.Generic.List<string> pathNodes;

        public string RootPath
        {
            get { return rootPath; }
            set
            {
                rootPath = value;
                if (ValueChanged != null && !disableValueChangedEvent)
                {
                    ValueChanged(this);
                }
            }
        }

        public string FileFilter
        {
            get { return fileFilter; }
            set { fileFilter = value; }
        }

        public bool ShowFilesFromRootPath
        {
            get
            {
                return showFilesFromRootPath;
            }
            set
            {
                showFilesFromRootPath = value;
                if (ValueChanged != null && !disableValueChangedEvent)
                {
                    ValueChanged(this);
                }
            }
        }

        /// <summary>
        /// The same list instance is returned each time, and it stays fixed for the object's
        /// lifetime. Callers should go through ClearLRUFiles and AddLRUFile so the contents stay in
        /// one place.
        /// </summary>
        public System.Collections.Generic.List<string> LRUFiles
        {
            get { return lruFiles; }
        }

        public System.Collections.Generic.List<string> PathNodes
        {
            get { return pathNodes; }
        }

        public bool DisableValueChangedEvent
        {
            get { return disableValueChangedEvent; }
            set { disableValueChangedEvent = value; }
        }

        public UserControlElementTreeMgrBibItemData()
            : base()
        {
            // Default size for the item; LoadControl replaces it with the parent's size when a
            // parent element exists.
            this.Size = new Size(110, 22);

            this.lruFiles = new List<string>();
            this.pathNodes = new List<string>();
        }

        protected override string GetControlType()
        {
            // The type name serves as the control type identifier.
            return typeof(UserControlElementTreeMgrBibItemData).Name;
        }

        protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
        {
            return new cadUIDotNet.Manager.UserControlElementTreeMgrBibItem();
        }

        protected override void LoadControl()
        {
            if (this.ParentElement != null)
            {
                // The parent's size is copied before base.LoadControl runs, so the control loads
                // at the size of the element that hosts it.
                Size = this.ParentElement.Size;
            }
            base.LoadControl();
        }

        public void ClearLRUFiles()
        {
            this.lruFiles.Clear();
        }

        public void AddLRUFile(string FileName)
        {
            this.lruFiles.Add(FileName);
        }

        public void ClearPathNodes()
        {
            this.pathNodes.Clear();
        }

        public void AddPathNode(string FileName)
        {
            // Duplicates are not filtered, and the browser view adds every entry as a root node on
            // each update.
            this.pathNodes.Add(FileName);
        }

        public delegate void ValueChangedEventHandler(UserControlElementTreeMgrBibItemData propertyItemData);
    }
}
