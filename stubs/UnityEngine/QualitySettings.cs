// Stand-in for Unity's QualitySettings: keeps the chosen quality level; nothing is drawn, so the
// level changes nothing else.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int _level;

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            _level = index;
        }
    }
}
