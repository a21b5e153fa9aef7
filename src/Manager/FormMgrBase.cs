using System;
using System.Windows.Forms;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager
{
    /// <summary>
    /// Base of the manager panels. The callbacks of the elements added with AddElement reach the host
    /// through ElementCallback. The UI settings are loaded when the form loads and saved when it
    /// closes.
    /// </summary>
    public class FormMgrBase : Form
    {
        /// <summary>
        /// True while the form is shown; set before the VisibleChanged handlers run.
        /// </summary>
        protected bool isVisible;

        /// <summary>
        /// Raised with the ElementCallbackArgs of every callback of the form and its elements.
        /// </summary>
        public event DotNetCallbackEventHandler ElementCallback;

        public void AddElement(UserControlElement element)
        {
            element.ElementCallback += (sender, args) => Callback((ElementCallbackArgs)args);
        }

        /// <summary>
        /// Hands the arguments to the host; true when it handled them.
        /// </summary>
        protected bool Callback(ElementCallbackArgs args)
        {
            ElementCallback?.Invoke(this, args);
            return args.Handled;
        }

        public virtual void ResetOnVisibleChanged(bool visible)
        {
        }

        protected virtual void LoadUIConfig()
        {
        }

        protected virtual void SaveUIConfig()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            LoadUIConfig();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SaveUIConfig();
            base.OnFormClosed(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            isVisible = Visible;
            ResetOnVisibleChanged(isVisible);
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Tells the host the new size of the area next to the element.
        /// </summary>
        public class FormSizeChangedEventArgs : ElementCallbackArgs
        {
            public FormSizeChangedEventArgs(UserControlElement element, int width, int height)
                : base(element)
            {
                AddParam(new DotNetCallbackArgsParamInt32("Width", width));
                AddParam(new DotNetCallbackArgsParamInt32("Height", height));
            }
        }
    }
}
