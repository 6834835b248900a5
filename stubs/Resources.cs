// Stand-in for the Unity engine's Resources folder: prefabs that the host registers by path.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Prefabs are templates: they get no Awake, Start or Update until instantiated.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>
        /// The prefab registered under that path, else null.
        /// </summary>
        public static Object Load(string path)
        {
            prefabs.TryGetValue(path, out Object prefab);
            return prefab;
        }

        /// <summary>
        /// For the host: makes the object a template, loaded by that path.
        /// </summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.template = true;
            prefabs[path] = prefab;
        }
    }
}
