using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

/// <summary>
/// The framework's tree as the manager panels use it; the manager classes build on this.
/// </summary>
public class UserControlElementTreeMgrDefault : UserControlElementTree
{
}
