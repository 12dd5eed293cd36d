// Placeholders for types that H4 writes; delete each line as the real type is written. This file goes away.
public abstract class BaseTaskInfo { public virtual string TaskSource {get{return null;}} public virtual bool IsCompleted {get{return false;}} public virtual void GetData(object v, string k){} public virtual void FinishTask(){} }
public class DailyTaskInfo {}
public class AchievementTaskInfo {}
public class ChestTaskInfo {}
public class UpgradeTaskInfo {}
public class SevenDayDiamondActivityInfo {}
public class WeeklyActivityInfo {}
public class WeeklyActivityManager {}
public class TaskDataHelper {}
public class DailyTaskSaveData {}
public class AchievementTaskSaveData {}
public class ChestTaskSaveData {}
public class EDActivityManager {}
public class PrivilegeManager {}
public class GameCountManager {}
public class GameCountSaveData {}
public class GameStatisticsData {}
public class GameStatisticsSaveData {}
public class TimeCounter {}
