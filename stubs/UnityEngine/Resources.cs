// Stand-in for the Unity engine: Resources, over the assets that the host registers and the data files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        /// <summary>
        /// Registers <paramref name="asset"/> under <paramref name="path"/>; a GameObject or component becomes a prefab, out of the scene.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            _assets[path] = asset;
            Object.GameObjectOf(asset)?.MarkAsset();
        }

        /// <summary>
        /// The asset registered under <paramref name="path"/> (or its component T), else for a ScriptableObject type the data file Resources/<paramref name="path"/>.json; null when there is neither.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!_assets.TryGetValue(path, out Object asset) && typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file))
            {
                using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
                _assets[path] = asset = (Object)Read(typeof(T), json.RootElement);
                asset.name = Path.GetFileName(path);
            }

            return asset as T ?? (asset is GameObject go ? go.GetComponent<T>() : (asset as Component)?.gameObject as T);
        }

        private static object Read(Type type, JsonElement json)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return null;
            }

            if (type == typeof(string))
            {
                return json.GetString();
            }

            if (type == typeof(bool))
            {
                return json.GetBoolean();
            }

            if (type.IsEnum)
            {
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            }

            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.GetDouble(), type);
            }

            if (type == typeof(GameObject))
            {
                var placeholder = new GameObject(json.GetString());
                placeholder.MarkAsset();
                return placeholder;
            }

            if (type.IsArray)
            {
                object[] items = json.EnumerateArray().Select(item => Read(type.GetElementType(), item)).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }

            object value = Object.New(type);
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = Object.Fields(type).FirstOrDefault(f => f.Name == property.Name);
                field?.SetValue(value, Read(field.FieldType, property.Value));
            }

            return value;
        }
    }
}
