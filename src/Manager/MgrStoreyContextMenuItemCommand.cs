/*
 * Holds the ushort ids for the per-item storey menu, 1101 to 1111 from a base of 1100. They sit
 * above the general menu's highest id, 1024, so a tag value alone tells which set it belongs to.
 */
namespace cadUIDotNet.Manager
{
    public class MgrStoreyContextMenuItemCommand
    {
        const ushort ConstCommandBaseValue = 1100;

        public const ushort Name = ConstCommandBaseValue + 1;
        public const ushort Visible = ConstCommandBaseValue + 2;
        public const ushort Invisible = ConstCommandBaseValue + 3;
        public const ushort VisibleOnly = ConstCommandBaseValue + 4;
        public const ushort VisibleBlding = ConstCommandBaseValue + 5;
        public const ushort Lock = ConstCommandBaseValue + 6;
        public const ushort Unlock = ConstCommandBaseValue + 7;
        public const ushort Save = ConstCommandBaseValue + 8;
        public const ushort Load = ConstCommandBaseValue + 9;
        public const ushort Reload = ConstCommandBaseValue + 10;
        public const ushort Unload = ConstCommandBaseValue + 11;

    }
}
