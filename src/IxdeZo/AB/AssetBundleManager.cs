using System;
using System.IO;
using UnityEngine;

namespace IxdeZo.AB
{
    /// <summary>
    /// Holds the game's asset bundles. The data bundle ("AssetBundles/data" beside the game) is
    /// loaded when first asked for.
    /// </summary>
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        private AssetBundle _assetBundleData;

        public AssetBundle AssetBundleData
        {
            get
            {
                if (_assetBundleData == null)
                {
                    _assetBundleData = AssetBundle.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "AssetBundles", "data"));
                }
                return _assetBundleData;
            }
        }
    }
}
