// Stand-in for Unity's Resources: assets read from Application.dataPath/Resources, and prefabs the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly EnumerationOptions AnyCase = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive };

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        // The host registers each prefab template under the path that the game loads it by (e.g. "Map/character/people").
        public static void RegisterPrefab(string path, GameObject template) { prefabs[Normalize(path)] = template; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = Normalize(path);
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(key, out GameObject prefab) && prefab != null)
                return prefab;
            if (systemTypeInstance == typeof(SpriteAtlas)) return LoadAtlas(key);
            foreach (string file in FilesAt(key))
            {
                Object asset = FromFile(file, systemTypeInstance);
                if (asset != null) return asset;
            }
            return null;
        }

        // Every asset of type T at the path and in the folder at the path, sub-folders included, sorted by path.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string key = Normalize(path);
            var found = new List<KeyValuePair<string, Object>>();
            if (typeof(T).IsAssignableFrom(typeof(GameObject)))
            {
                foreach (KeyValuePair<string, GameObject> p in prefabs)
                    if (p.Value != null && (key.Length == 0 || p.Key.Equals(key, StringComparison.OrdinalIgnoreCase) || p.Key.StartsWith(key + "/", StringComparison.OrdinalIgnoreCase)))
                        found.Add(new KeyValuePair<string, Object>(p.Key, p.Value));
            }
            // An image file gives one sprite of the whole texture here, whereas Unity's LoadAll on
            // such a file returns every sprite cut from it in its import settings.
            var files = new List<string>(FilesAt(key));
            string folder = FindDirectory(key);
            if (folder != null) files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            foreach (string file in files)
            {
                Object asset = FromFile(file, typeof(T));
                if (asset != null) found.Add(new KeyValuePair<string, Object>(Path.GetRelativePath(Root, file).Replace('\\', '/'), asset));
            }
            return found.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => (T)p.Value).ToArray();
        }

        static string Normalize(string path) { return (path ?? string.Empty).Replace('\\', '/').Trim('/'); }

        // The folder at a path under Resources, matching names in any case as Unity does; null if none.
        static string FindDirectory(string key)
        {
            string dir = Root;
            if (!Directory.Exists(dir)) return null;
            if (key.Length == 0) return dir;
            foreach (string part in key.Split('/'))
            {
                string exact = Path.Combine(dir, part);
                if (Directory.Exists(exact)) { dir = exact; continue; }
                dir = Directory.GetDirectories(dir, part, AnyCase).OrderBy(d => d, StringComparer.Ordinal).FirstOrDefault();
                if (dir == null) return null;
            }
            return dir;
        }

        // Files named like the path's last part (any extension) in its folder.
        static IEnumerable<string> FilesAt(string key)
        {
            if (key.Length == 0) return new string[0];
            int slash = key.LastIndexOf('/');
            string folder = FindDirectory(slash < 0 ? string.Empty : key.Substring(0, slash));
            if (folder == null) return new string[0];
            string name = key.Substring(slash + 1);
            return Directory.GetFiles(folder, name + ".*", AnyCase)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal);
        }

        // The asset of a file as the requested type: TextAsset (.txt .csv .json), Texture2D or Sprite (.png .jpg), AudioClip (.wav).
        static Object FromFile(string file, Type wanted)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Type kind = null;
            // Unity also imports .bytes, .xml and other text files as TextAsset, and .ogg or .mp3
            // as AudioClip; those files give null here.
            if (ext == ".txt" || ext == ".csv" || ext == ".json") kind = typeof(TextAsset);
            else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") kind = wanted == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
            else if (ext == ".wav") kind = typeof(AudioClip);
            if (kind == null || !wanted.IsAssignableFrom(kind)) return null;
            if (cache.TryGetValue((file, kind), out Object cached)) return cached;
            Object asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (kind == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file)) { name = name };
            else if (kind == typeof(Texture2D)) asset = Texture2D.FromFile(file);
            else if (kind == typeof(AudioClip)) asset = AudioClip.FromWav(file);
            else
            {
                // Any image loads as a Sprite of the whole texture, with a centred pivot and 100
                // pixels per unit; Unity returns a Sprite only for textures imported as sprites,
                // with their import settings.
                var tex = (Texture2D)FromFile(file, typeof(Texture2D));
                asset = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100f);
                asset.name = name;
            }
            cache[(file, kind)] = asset;
            return asset;
        }

        // A sprite atlas is a folder of PNG files; each sprite is named after its file.
        static SpriteAtlas LoadAtlas(string key)
        {
            // Unity loads a SpriteAtlas only from its own atlas asset, never from a folder path.
            string folder = FindDirectory(key);
            if (folder == null || key.Length == 0) return null;
            if (cache.TryGetValue((folder, typeof(SpriteAtlas)), out Object cached)) return (SpriteAtlas)cached;
            var sprites = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, typeof(Sprite)) as Sprite)
                .Where(s => s != null);
            var atlas = new SpriteAtlas(sprites) { name = Path.GetFileName(folder) };
            cache[(folder, typeof(SpriteAtlas))] = atlas;
            return atlas;
        }
    }
}
