/*
 * Holds the ushort command ids for the general storey menu, each being the base 1000 plus an
 * offset. Visibility and load commands use 1001 to 1006, and display settings use 1020 to 1024.
 * UserControlMgrStoreyContextMenu stores them in menu item tags.
 */
namespace cadUIDotNet.Manager
{
    public class MgrStoreyContextMenuCommand
    {
        const ushort ConstCommandBaseValue = 1000;

        public const ushort Visible = ConstCommandBaseValue + 1;
        public const ushort Invisible = ConstCommandBaseValue + 2;
        public const ushort Invert = ConstCommandBaseValue + 3;

        public const ushort SaveAll = ConstCommandBaseValue + 4;
        public const ushort LoadAll = ConstCommandBaseValue + 5;
        public const ushort ReloadAll = ConstCommandBaseValue + 6;

        public const ushort DisplayMenu = ConstCommandBaseValue + 20;
        public const ushort TreeView = ConstCommandBaseValue + 21;
        public const ushort ShowText = ConstCommandBaseValue + 22;
        public const ushort ChangeCol = ConstCommandBaseValue + 23;
        public const ushort HideGrid = ConstCommandBaseValue + 24;

    }
}
