// Placeholders for types that H1 writes; delete each line as the real type is written. This file goes away.
public class UIButton {}
public class UISprite {}
public class UITexture {}
public class UIPanel {}
public class UIEventListener {}
public class TweenPosition {}
public class TweenRotation {}
namespace XLua { public class DelegateBridge {} }
namespace CodeStage.AntiCheat.ObscuredTypes { public class ObscuredBool {} }
namespace CodeStage.AntiCheat.ObscuredTypes { public class ObscuredFloat {} }
namespace CodeStage.AntiCheat.ObscuredTypes { public class ObscuredInt {} }
namespace BestHTTP.WebSocket { public class WebSocket {} }
namespace Pathfinding.Serialization.JsonFx { public class JsonMemberAttribute : System.Attribute {} }
namespace Pathfinding.Serialization.JsonFx { public class JsonOptInAttribute : System.Attribute {} }
namespace UnityEngine { public class Input {} }
namespace UnityEngine { public enum KeyCode { A, D, R, U } }
namespace UnityEngine { public class TextAsset {} }
