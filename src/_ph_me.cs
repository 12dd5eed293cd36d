// Placeholders for types that me writes; delete each line as the real type is written. This file goes away.
namespace FensaVel.UI { public class MMUIBaseWindow : UnityEngine.MonoBehaviour { public virtual void LoadContent(){} public virtual void OnInitialize(){} public virtual void OnDestroy(){} public virtual void OnWindowClose(){} public virtual void InitEventListener(){} public virtual void RemoveEventListener(){} public virtual void OnWindowOpen(System.Collections.Hashtable h, MMUIWindowInfo i){} } }
namespace FensaVel.UI { public class MMUIWindowInfo {} }
public class MMUIManager {}
public class MMUIHelper {}
namespace FensaVel.UI { public class UIWindowData {} }
public class LoadProgressEvent {}
public class ResourcesGetHelper {}
public class MessageHelper {}
public class WaitingController {}
public class CacheWaitingRequest {}
public class CachedOrder {}
namespace IxdeZo.Encrypt.RC4Crypto { public class RC4 {} }
namespace com.alriro.lib.core { public class ButtonAttribute : System.Attribute {} }
