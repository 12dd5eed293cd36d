// Placeholders for types that H5 writes; delete each line as the real type is written. This file goes away.
public class LocalSaveDataManager {}
public class LocalCacheDataManager {}
public class ServerDataManager {}
public class DailyDataManager {}
public class CommonData {}
public class JsonHelper {}
namespace IxdeZo.Utils { public class Json {} }
public class TimeHelper {}
public class RandomHelper {}
public class EDRandomHelper {}
public class DBHelper {}
public class IxviVexDataLog {}
public class AccountManager {}
namespace IxdeZo.AntiCheat { public class AntiCheatManager {} }
namespace IxdeZo.AB { public class AssetBundleManager {} }
public class UniData {}
public class DistrictManager {}
public class MMSDKBrige {}
public class IdPlaySDKBrige {}
public class PurchaseTimesType {}
