// Stand-in for Unity's Resources folder (with the XML prefab format of shared/design.md),
// PlayerPrefs and Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object asset)) return asset;
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string name = Path.GetFileName(path);
            string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir, name + ".*")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && (type != typeof(GameObject) || f.EndsWith(".prefab")));
            if (file == null) return null;
            if (type == typeof(GameObject))
            {
                var xml = new XmlDocument();
                xml.Load(file);
                asset = Prefab.Build(xml.DocumentElement, null);
            }
            else
            {
                // Assets other than prefabs are made as empty instances named after the file, and
                // only a TextAsset reads the file's text, unlike Unity, which loads each asset's
                // data.
                asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                if (asset is TextAsset) ((TextAsset)asset).text = File.ReadAllText(file);
            }
            return loaded[(path, type)] = asset;
        }
    }

    /// <summary>Reads a prefab: GameObject elements with their children and components.</summary>
    internal static class Prefab
    {
        static Dictionary<string, Type> types;

        internal static GameObject Build(XmlElement e, Transform parent)
        {
            var go = new GameObject(e.GetAttribute("name"), false, e["RectTransform"] != null);
            go.active = e.GetAttribute("active") != "false";
            if (e.HasAttribute("position")) go.transform.localPosition = (Vector3)Parse(e.GetAttribute("position"), typeof(Vector3));
            if (e.HasAttribute("scale")) go.transform.localScale = (Vector3)Parse(e.GetAttribute("scale"), typeof(Vector3));
            if (parent != null)
            {
                go.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "GameObject") Build(child, go.transform);
                else if (child.Name != "RectTransform") AddComponent(go, child);
            }
            return go;
        }

        static void AddComponent(GameObject go, XmlElement e)
        {
            if (types == null || !types.ContainsKey(e.Name))
            {
                types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            }
            Component c = (Component)Activator.CreateInstance(types[e.Name], true);
            go.Attach(c);
            foreach (XmlAttribute a in e.Attributes)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                FieldInfo f = c.GetType().GetField(a.Name, flags);
                if (f != null) f.SetValue(c, Parse(a.Value, f.FieldType));
                else c.GetType().GetProperty(a.Name, flags).SetValue(c, Parse(a.Value, c.GetType().GetProperty(a.Name, flags).PropertyType));
            }
        }

        static object Parse(string value, Type type)
        {
            float[] n = type == typeof(string) ? null : value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (type == typeof(bool)) return bool.Parse(value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public static class Application
    {
        static string path;

        /// <summary>A folder of the user's, made when first used; tests point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (path == null) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "wall-bird");
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
    }

    /// <summary>Kept in a file in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values()
        {
            string now = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (file != now)
            {
                file = now;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        /// <summary>
        /// Ints and strings share one string store, so GetString on an int key returns its digits
        /// and GetInt parses a numeric string, while Unity keeps the types apart and returns the
        /// default.
        /// </summary>
        public static int GetInt(string key) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static string GetString(string key) { return Values().TryGetValue(key, out string v) ? v : ""; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }
    }
}
