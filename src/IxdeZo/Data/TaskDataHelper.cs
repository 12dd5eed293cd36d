using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// Sets a task's progress: from the game data that its TaskTypeKey names, or by adding an
    /// event's value.
    /// </summary>
    public static class TaskDataHelper
    {
        /// <summary>
        /// A ranked amount as the lists show it: whole, with thousands separated ("12,500").
        /// </summary>
        public static string TaskValueStringHelper(float value)
        {
            return ((long)value).ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the task's progress from the current hero's data. Counted items use Para2 as the
        /// level they must reach: SkillLevel 5 counts the skills at level 5 or above. Task types
        /// that count events keep their progress here, since only their events carry it.
        /// </summary>
        public static void SetRefreshTaskValue(BaseTaskInfo task)
        {
            HeroInfo hero = User.Me.CurHero;
            switch (task.TaskTypeKey)
            {
                case TaskType.LevelUp:
                    task.CurrentValue = hero.CurLevel;
                    break;
                case TaskType.FightPower:
                    task.CurrentValue = (int)hero.TotalPower;
                    break;
                case TaskType.SkillLevel:
                    task.CurrentValue = hero.SkillList.FindAll(t => t.CurrentLevel >= task.Para2).Count;
                    break;
                case TaskType.SkillNum:
                    task.CurrentValue = hero.SkillList.Count;
                    break;
                case TaskType.PvpRank:
                    task.CurrentValue = hero.CurrentPvpRank;
                    break;
                case TaskType.GeniusNum:
                    task.CurrentValue = hero.GeniusList.Count;
                    break;
                case TaskType.NormoalStage:
                    task.CurrentValue = hero.CurMaxStage;
                    break;
            }
        }

        /// <summary>
        /// Adds an event's value to the task's progress: a number adds itself, any other object
        /// counts as one, and no value (a plain refresh) adds nothing.
        /// </summary>
        public static void SetAddTaskValue(BaseTaskInfo task, object value)
        {
            if (value == null)
            {
                return;
            }
            TypeCode code = Convert.GetTypeCode(value);
            bool isNumber = code >= TypeCode.SByte && code <= TypeCode.Decimal;
            task.CurrentValue += isNumber ? Convert.ToSingle(value) : 1f;
        }
    }
}
