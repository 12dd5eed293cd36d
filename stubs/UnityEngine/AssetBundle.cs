// Stand-in for UnityEngine.AssetBundle: a folder stands for the bundle; a text asset NAME is the file NAME.txt in it.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string _folder;

        private AssetBundle(string folder) { _folder = folder; }

        /// <summary>The bundle at that path (a folder), or null with an error when there is none.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(path) { name = Path.GetFileName(path) };
        }

        /// <summary>A text asset from its file (null if there is none); art gets a blank placeholder; other types are not in bundles here.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Path.Combine(_folder, name + ".txt");
                return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) { name = name } : null;
            }
            if (!Prefabs.IsArt(typeof(T))) return null;
            var placeholder = (T)Activator.CreateInstance(typeof(T), true);
            placeholder.name = name;
            return placeholder;
        }
    }
}
