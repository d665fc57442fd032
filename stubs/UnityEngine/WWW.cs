// Stand-in for UnityEngine.WWW, AssetBundle and Caching. No server can be reached here: a file: URL reads the file
// at once; any other URL (http, https, jar:, ...) fails at once with an error, as offline, and is never called.
// A request is done as soon as it is made; `yield return www` resumes on the next frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly byte[] none = new byte[0];
        private readonly string _url;
        private byte[] data;
        private string failure;
        private bool disposed;
        private Texture2D _texture;
        private AudioClip _clip;
        private AssetBundle _bundle;

        public WWW(string url)
        {
            _url = url ?? "";
            Fetch(_url, out data, out failure);
        }

        private WWW(string url, byte[] data, string failure)
        {
            _url = url;
            this.data = data;
            this.failure = failure;
        }

        public override bool keepWaiting { get { return !isDone; } }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }

        public byte[] bytes { get { return disposed || data == null ? none : data; } }

        public string error { get { return failure; } }

        public Texture2D texture
        {
            get
            {
                if (failure != null || disposed) return null;
                return _texture ?? (_texture = Texture2D.FromBytes(data, FileName(_url)));
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (failure != null || disposed) return null;
                return _bundle ?? (_bundle = new AssetBundle { name = FileName(_url) });
            }
        }

        public AudioClip GetAudioClip()
        {
            if (failure != null || disposed) return null;
            return _clip ?? (_clip = new AudioClip { name = Path.GetFileNameWithoutExtension(FileName(_url)) });
        }

        public void Dispose()
        {
            disposed = true;
            data = null;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            url = url ?? "";
            if (Caching.TryGet(url, version, out byte[] cached)) return new WWW(url, cached, null);
            Fetch(url, out byte[] fetched, out string problem);
            if (problem == null) Caching.Store(url, version, fetched);
            return new WWW(url, fetched, problem);
        }

        // Reads a file: URL; every other scheme is a network request, which fails here as offline.
        private static void Fetch(string url, out byte[] result, out string problem)
        {
            result = none;
            problem = null;
            if (!url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                int colon = url.IndexOf(':');
                string scheme = colon > 0 ? url.Substring(0, colon).ToLowerInvariant() : "";
                problem = scheme == "http" || scheme == "https"
                    ? "Cannot resolve destination host"
                    : "Cannot connect to destination host: unsupported URL";
                return;
            }
            string path = LocalPath(url);
            try { result = File.ReadAllBytes(path); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                problem = "Cannot open file " + path + ": " + e.Message;
            }
        }

        private static string LocalPath(string url)
        {
            string rest = url.Substring("file:".Length);
            if (rest.StartsWith("//")) rest = rest.Substring(2);
            if (rest.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) rest = rest.Substring("localhost".Length);
            return Uri.UnescapeDataString(rest);
        }

        private static string FileName(string url)
        {
            string path = url;
            int query = path.IndexOfAny(new[] { '?', '#' });
            if (query >= 0) path = path.Substring(0, query);
            return Resources.AssetName(path);
        }
    }

    /// <summary>An asset bundle is engine data; one loaded here is a placeholder named after its file.</summary>
    public class AssetBundle : Object { }

    public static class Caching
    {
        /// <summary>
        /// Kept only in memory, one entry per URL, and emptied on each EngineHost reset; Unity's
        /// Caching keeps downloads on disk across runs.
        /// </summary>
        private static readonly Dictionary<string, (int version, byte[] data)> cache = new Dictionary<string, (int, byte[])>();

        static Caching()
        {
            EngineHost.OnReset += () => cache.Clear();
        }

        internal static bool TryGet(string url, int version, out byte[] data)
        {
            data = null;
            if (!cache.TryGetValue(url, out var entry) || entry.version != version) return false;
            data = entry.data;
            return true;
        }

        internal static void Store(string url, int version, byte[] data) { cache[url] = (version, data); }

        /// <summary>
        /// Always clears and returns true; Unity returns false when the cache is in use and is not
        /// cleared.
        /// </summary>
        public static bool ClearCache()
        {
            cache.Clear();
            return true;
        }
    }
}
