// Stand-in for UnityEngine.Resources. The game's prefabs, sprites and sounds are engine assets that aren't here:
// each path loads as a blank placeholder asset named after the path's last part (as Unity names an asset after its
// file); a GameObject placeholder is an asset, not in the scene, and Instantiate gives a live clone of it.
// The same path and type give the same asset until EngineHost.Reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        static Resources()
        {
            EngineHost.OnReset += () => loaded.Clear();
        }

        // src loads only prefabs by the untyped call.
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        private static Object Load(string path, Type type)
        {
            path = path ?? "";
            if (loaded.TryGetValue((path, type), out Object asset) && asset) return asset;
            // Never null here, whereas Unity's Load gives null for a path with no asset.
            asset = Placeholder(AssetName(path), type);
            loaded[(path, type)] = asset;
            return asset;
        }

        internal static string AssetName(string path)
        {
            string trimmed = path.TrimEnd('/');
            int slash = trimmed.LastIndexOf('/');
            return slash < 0 ? trimmed : trimmed.Substring(slash + 1);
        }

        // A blank asset of the given type: a GameObject (with the component if a component type was asked for)
        // outside the scene, or a plain engine object.
        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true) { isAsset = true };
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            var obj = (Object)Activator.CreateInstance(type, true);
            obj.name = name;
            return obj;
        }
    }
}
