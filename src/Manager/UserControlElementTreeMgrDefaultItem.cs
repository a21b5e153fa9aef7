using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

/// <summary>
/// The framework's tree row control as the manager panels use it; the manager classes build on this.
/// </summary>
public class UserControlElementTreeMgrDefaultItem : UserControlElementTreeItem
{
}
