// Stand-in for QFramework's ResLoader (no asset bundles here): text assets come from files in Res/, every other asset is the engine's blank placeholder.
using System;
using System.IO;
using UnityEngine;

namespace QFramework
{
    public class ResLoader
    {
        public static ResLoader Allocate() => new ResLoader();

        public T LoadSync<T>(string assetName) where T : UnityEngine.Object
        {
            if (typeof(T) == typeof(TextAsset))
                return (T)(UnityEngine.Object)LoadText(assetName);
            return (T)Engine.LoadPlaceholder(typeof(T), assetName);
        }

        static TextAsset LoadText(string assetName)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Res");
            var path = Path.Combine(dir, assetName);
            if (!File.Exists(path)) path = Path.Combine(dir, assetName + ".json");
            if (!File.Exists(path)) path = Path.Combine(dir, assetName + ".txt");
            if (!File.Exists(path)) throw new FileNotFoundException("No resource named " + assetName + " in " + dir);
            return new TextAsset(File.ReadAllText(path)) { name = assetName };
        }
    }
}
