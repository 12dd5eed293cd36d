/*
 * Holds the data for emoticon-aware chat text. EmotionBaseInfo describes one emoticon's trigger
 * text, prefab and size. ContentPartData records one laid-out piece: its character range, its
 * line, its position and its spawned object.
 */
using UnityEngine;

namespace IxdeZo.UI
{
    [System.Serializable]
    public class EmotionBaseInfo
    {
        public string EmoText;
        public string PrefebName;
        public int Width;
        public int Height;
    }

    public class ContentPartData
    {
        public EmotionBaseInfo BaseInfo;

        public int Start_Index;
        public int End_Index;

        public Vector3 Pos = new Vector3(0, 0, 0);

        public int Line_Index;

        public GameObject EmoGo;
    }
}
