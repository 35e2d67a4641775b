// Stand-in for Unity's assets (Resources, TextAsset, AudioClip, Texture2D, Sprite, AssetBundle) and the Animator/Camera/AudioSource components.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32, ETC_RGB4 }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text => new StreamReader(new MemoryStream(_bytes), Encoding.UTF8).ReadToEnd();
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // Pixels kept as RGBA colors, row 0 at the bottom as in Unity.
    public class Texture2D : Texture
    {
        Color[] _pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipChain argument is ignored and textureFormat is only recorded, since pixels are
        /// always stored as float colors; Unity allocates storage in the given format and can build
        /// mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            _pixels = new Color[width * height];
        }

        // Decodes a PNG or JPG and takes its size; false (texture unchanged) when the bytes are no image.
        public bool LoadImage(byte[] data)
        {
            ImageResult img;
            try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width;
            height = img.Height;
            _pixels = new Color[width * height];
            byte[] d = img.Data;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    _pixels[y * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            return true;
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(_pixels, 0);

        /// <summary>
        /// There is no bounds check here: an x + blockWidth past the width reads into the next row
        /// instead. Unity reports an out-of-bounds rectangle.
        /// </summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = _pixels[(y + j) * width + x + i];
            return block;
        }

        /// <summary>
        /// Apply does nothing here because pixels live only in this array, while Unity uploads the
        /// changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);

        // Assets/Resources/<path>.<ext>, the extension telling the asset type; null when none fits.
        public static T Load<T>(string path) where T : Object
        {
            // Loose files are read from disk under rootPath, while Unity loads from assets packed
            // into the build.
            string full = Path.Combine(Engine.rootPath, "Assets", "Resources", path);
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, stem + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem || !typeof(T).IsAssignableFrom(AssetLoader.TypeOf(file))) continue;
                if (!_cache.TryGetValue(file, out Object asset) || !asset)
                    _cache[file] = asset = AssetLoader.Make(stem, Path.GetExtension(file), File.ReadAllBytes(file));
                if (asset) return (T)asset;
            }
            return null;
        }
    }

    // Stand-in bundle: a zip of named assets, typed by extension as in Resources.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        // Null (and an error logged) for a missing file or one that is no bundle.
        public static AssetBundle LoadFromFile(string path)
        {
            if (File.Exists(path)) return Read(File.ReadAllBytes(path), path);
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public static AssetBundle LoadFromMemory(byte[] binary) => Read(binary, "memory");

        /// <summary>
        /// Only a zip archive is accepted as a bundle here, while Unity reads its own bundle
        /// format.
        /// </summary>
        static AssetBundle Read(byte[] binary, string source)
        {
            try
            {
                var ab = new AssetBundle { name = Path.GetFileName(source) };
                using var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read);
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    var ms = new MemoryStream();
                    using (Stream s = e.Open()) s.CopyTo(ms);
                    ab._entries[e.FullName] = ms.ToArray();
                }
                return ab;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Unable to read header from archive file: " + source);
                return null;
            }
        }

        // The entry named name (any case, without extension) whose extension gives a T; else null.
        public T LoadAsset<T>(string name) where T : Object
        {
            foreach (var e in _entries)
            {
                string stem = Path.GetFileNameWithoutExtension(e.Key);
                if (!string.Equals(stem, name, StringComparison.OrdinalIgnoreCase) || !typeof(T).IsAssignableFrom(AssetLoader.TypeOf(e.Key))) continue;
                if (!_loaded.TryGetValue(e.Key, out Object asset)) _loaded[e.Key] = asset = AssetLoader.Make(stem, Path.GetExtension(e.Key), e.Value);
                if (asset) return (T)asset;
            }
            return null;
        }
    }

    static class AssetLoader
    {
        internal static Type TypeOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": case ".json": case ".xml": case ".bytes": case ".csv": return typeof(TextAsset);
                case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
                case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
                case ".prefab": return typeof(GameObject);
                default: return typeof(void);
            }
        }

        internal static Object Make(string name, string ext, byte[] bytes)
        {
            Type t = TypeOf(ext);
            if (t == typeof(TextAsset)) return new TextAsset(bytes) { name = name };
            // The clip keeps only its name and none of the file's audio, while Unity decodes the
            // sound data.
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(GameObject)) return Prefab(name, bytes.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(bytes)), null);
            if (t != typeof(Texture2D)) return null;
            var tex = new Texture2D(2, 2) { name = name };
            return tex.LoadImage(bytes) ? tex : null;
        }

        // A prefab file holds JSON (empty = an empty object), an asset outside the scene that Instantiate copies and wakes:
        // {"components":{"TypeName":{field values}},"children":[{"name":"over", ...same keys}]}
        static GameObject Prefab(string name, JObject def, Transform parent)
        {
            var go = new GameObject(name, false);
            go.transform.SetParent(parent);
            if (def["components"] is JObject comps)
                foreach (var p in comps.Properties())
                {
                    Type type = FindType(p.Name) ?? throw new ArgumentException("Prefab " + name + ": no component type " + p.Name);
                    Component c = go.GetComponent(type) ?? go.AddComponent(type);
                    JsonUtility.FromJsonOverwrite(p.Value.ToString(), c);
                }
            if (def["children"] is JArray children)
                foreach (JObject child in children) Prefab((string)child["name"], child, go.transform);
            return go;
        }

        static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in asm.GetTypes())
                    if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
            return null;
        }
    }

    public class Animator : Behaviour
    {
        // The state last passed to Play (stand-in record), null before any.
        public string playedState { get; private set; }
        /// <summary>
        /// Play only records the name here, while Unity's Animator starts the state's animation.
        /// </summary>
        public void Play(string stateName) => playedState = stateName;
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        // Names of the clips played, in order (stand-in record for tests).
        public static readonly List<string> played = new List<string>();
        public AudioClip clip { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;

        /// <summary>
        /// No sound is produced: Play and PlayOneShot only log the clip name, so Stop, loop and
        /// volume have no effect, unlike Unity's AudioSource.
        /// </summary>
        public void Play() { if (clip) Record(clip); }
        public void PlayOneShot(AudioClip c) { if (c) Record(c); }
        public void Stop() { }

        static void Record(AudioClip c)
        {
            played.Add(c.name);
            Console.WriteLine("[sound] " + c.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
