/*
 * Holds one shared static map from an integer key to integer-keyed assets.
 */
using System.Collections.Generic;

namespace ApprenticeCore
{
    public static class AssetLibrary
    {
        public static Dictionary<int, Dictionary<int, FileExtractor.Asset>> dctAssets = new Dictionary<int, Dictionary<int, FileExtractor.Asset>>();
    }
}
