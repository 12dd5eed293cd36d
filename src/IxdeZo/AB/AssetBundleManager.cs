using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace IxdeZo.AB
{
    /// <summary>
    /// Holds the game's asset bundles (the folders under "AssetBundles" beside the game: "data",
    /// "lua"); each is loaded when first asked for.
    /// </summary>
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        private readonly Dictionary<string, AssetBundle> _assetBundles = new Dictionary<string, AssetBundle>();

        public AssetBundle AssetBundleData
        {
            get { return GetAssetBundle("data"); }
        }

        /// <summary>
        /// The bundle of that name ("data", "lua"), loaded at its first use.
        /// </summary>
        public AssetBundle GetAssetBundle(string name)
        {
            AssetBundle bundle;
            if (!_assetBundles.TryGetValue(name, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "AssetBundles", name));
                _assetBundles[name] = bundle;
            }
            return bundle;
        }
    }
}
