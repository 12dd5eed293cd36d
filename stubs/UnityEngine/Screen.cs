// Stand-in for Unity's Screen: the size of the player's window, a desktop 1280 x 720. Nothing is drawn.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
