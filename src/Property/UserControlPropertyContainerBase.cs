using System;
using System.ComponentModel;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Base for a property control that holds the controls of other property items. With
    /// AdoptClickEventFromChild it takes the clicks of its locked children and the mouse hover of
    /// its children as its own.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyContainerBase : UserControlPropertyBase
    {
        public bool AdoptClickEventFromChild { get; set; }

        // A click a child passed on
        public void ExecuteClick(EventArgs e)
        {
            OnClick(e);
        }

        // A double click a child passed on
        public void ExecuteDoubleClick(EventArgs e)
        {
            OnDoubleClick(e);
        }
    } // UserControlPropertyContainerBase
} // cadUIDotNet.Property
