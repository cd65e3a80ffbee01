// Stand-in for Unity's scene loading: builds the scene from its root component types by
// reflection, as the editor's scene file would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
        static Dictionary<string, int> sizes;
        static Dictionary<string, string> parents;

        /// <summary>
        /// Creates each root component and fills its null public fields of engine or scene types:
        /// one instance per scene type, a fresh object per engine field, and for a GameObject field
        /// named preXxxGo or preXxx a prefab with component PreXxx. listSizes gives how many
        /// elements an empty list field "Type.field" gets; fieldParents puts field "Type.field"
        /// under another field of the same owner. Roots are active; other scene objects start hidden.
        /// </summary>
        public static T LoadScene<T>(Type[] roots, Dictionary<string, int> listSizes, Dictionary<string, string> fieldParents) where T : Component
        {
            sizes = listSizes;
            parents = fieldParents;
            var created = roots.Select(t => Get(t, null)).ToList();
            foreach (var root in created)
            {
                Engine.AddRoot(root.gameObject);
                root.gameObject.SetActive(true);
            }
            return created.OfType<T>().First();
        }

        static bool IsSceneType(Type type) => typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Object).Assembly;

        static Component Get(Type type, Transform parent)
        {
            if (shared.TryGetValue(type, out var component)) return component;
            component = Create(type, parent, type.Name);
            shared[type] = component;
            Fill(component);
            return component;
        }

        static Component Create(Type type, Transform parent, string name)
        {
            var go = new GameObject(name);
            go.activeSelfFlag = !IsSceneType(type);
            go.transform.SetParent(parent);
            return go.AddComponent(type);
        }

        static void Fill(Component owner)
        {
            var fields = owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            foreach (var field in fields)
            {
                var value = field.GetValue(owner);
                var key = owner.GetType().Name + "." + field.Name;
                if (value is IList list && list.Count == 0 && sizes.TryGetValue(key, out var size))
                {
                    var elementType = field.FieldType.GetGenericArguments()[0];
                    for (int i = 0; i < size; i++) list.Add(Make(elementType, owner, field.Name + i, false));
                }
                else if (value == null)
                {
                    value = Make(field.FieldType, owner, field.Name, true);
                    if (value != null) field.SetValue(owner, value);
                }
            }
            foreach (var field in fields)
            {
                if (parents.TryGetValue(owner.GetType().Name + "." + field.Name, out var parentField))
                {
                    var child = field.GetValue(owner) as Component;
                    var parent = fields.First(f => f.Name == parentField).GetValue(owner);
                    child?.transform.SetParent((parent as GameObject)?.transform ?? ((Component)parent).transform);
                }
            }
        }

        static object Make(Type type, Component owner, string name, bool shareSceneTypes)
        {
            if (type == typeof(GameObject))
            {
                var prefabType = name.StartsWith("pre") ? FindPrefabType(owner.GetType().Assembly, name) : null;
                if (prefabType != null)
                {
                    var prefab = Create(prefabType, null, name).gameObject;
                    Fill(prefab.ComponentOf(prefabType));
                    return prefab;
                }
                var go = new GameObject(name);
                go.transform.SetParent(owner.transform);
                return go;
            }
            if (IsSceneType(type))
            {
                if (shareSceneTypes) return Get(type, owner.transform);
                var item = Create(type, owner.transform, name);
                Fill(item);
                return item;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var component = Create(type, owner.transform, name);
                return component is Transform ? component.transform : component;
            }
            if (type == typeof(AnimationCurve)) return new AnimationCurve();
            return null;
        }

        static Component ComponentOf(this GameObject go, Type type) => go.components.First(type.IsInstanceOfType);

        /// <summary>PreXxx or PreXxxItem, else the Pre type whose name ends like Xxx, or Xxx like it.</summary>
        static Type FindPrefabType(Assembly assembly, string fieldName)
        {
            string key = fieldName.Substring(3);
            if (key.EndsWith("Go")) key = key.Substring(0, key.Length - 2);
            if (key.EndsWith("Item")) key = key.Substring(0, key.Length - 4);
            var types = assembly.GetTypes().Where(t => t.Name.StartsWith("Pre") && typeof(MonoBehaviour).IsAssignableFrom(t)).ToList();
            string Core(Type t) => t.Name.Substring(3).EndsWith("Item") ? t.Name.Substring(3, t.Name.Length - 7) : t.Name.Substring(3);
            return types.FirstOrDefault(t => Core(t) == key)
                ?? types.FirstOrDefault(t => Core(t).EndsWith(key) || key.EndsWith(Core(t)));
        }
    }
}
