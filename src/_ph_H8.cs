// Placeholders for types that H8 writes; delete each line as the real type is written. This file goes away.
namespace IxdeZo.Stage { class __PhStage {} }
namespace IxdeZo.Utils { public class Singleton<T> where T : class, new() { public static T Instance { get { return null; } } } }
namespace Wellavia { public class DragModel : UnityEngine.MonoBehaviour { } }
public class BaseGuider {}
public class GuiderManager {}
public class NewLogicManager {}
public class OffLineRewardManager {}
public class FbFriendsManager {}
namespace IxdeZo.Stage { public class StageShell { public static StageShell Instance; } }
public class ModelShowHelper {}
public class HeroTypeItemUI {}
