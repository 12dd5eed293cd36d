// Placeholders for types that H7 writes; delete each line as the real type is written. This file goes away.
namespace UnityEngine { public class AndroidJavaClass {} public class AndroidJavaObject {} }
public class PurchaseBaseInfo {}
public class PurchaseInfo {}
public class PvpHeroInfo {}
public class PvpRecordInfo {}
public class HeroManager {}
public class DataAnalysisManager {}
public class MailBoxManager {}
public class MailData {}
public class PlayerPrefsX {}
