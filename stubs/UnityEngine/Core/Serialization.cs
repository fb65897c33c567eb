// Stand-in for Unity's serialization of scene objects (Unity engine): fills serialized fields as a scene without art would, and clones for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static IEnumerable<FieldInfo> GameSerializedFields(Type type)
        {
            for (Type t = type; t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable
                && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string);
        }

        /// <summary>Gives each null serialized field of a game component what a scene without art holds.</summary>
        internal static void Fill(Component c)
        {
            FillObject(c, c.gameObject, 0);
        }

        private static void FillObject(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo f in GameSerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                if (value == null)
                {
                    value = Make(f.FieldType, owner, f.Name, depth);
                    if (value != null)
                    {
                        f.SetValue(target, value);
                    }
                }
                else if (depth < 7 && IsSerializableClass(value.GetType()))
                {
                    FillObject(value, owner, depth + 1);
                }
            }
        }

        private static object Make(Type t, GameObject owner, string name, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(t);
            }
            // Unity leaves an unassigned object reference null. This stub fills a reference of an
            // engine type with a child GameObject, a component on one, or a new asset named after
            // the field. It leaves references of game types null.
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (!IsEngineType(t) || t.IsAbstract || t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"))
                {
                    return null;
                }
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    GameObject child = new GameObject(name);
                    child.transform.SetParent(owner.transform, false);
                    if (t == typeof(GameObject))
                    {
                        return child;
                    }
                    if (typeof(Transform).IsAssignableFrom(t) && t != typeof(RectTransform))
                    {
                        return child.transform;
                    }
                    Component placeholder = child.AddComponent(t);
                    UnityEngine.UI.UiPlaceholder.Complete(placeholder);
                    return placeholder;
                }
                if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            if (depth < 7 && IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object instance = Activator.CreateInstance(t);
                FillObject(instance, owner, depth + 1);
                return instance;
            }
            return null;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcRoot == null)
            {
                // This copy is memberwise, so lists and other reference fields stay shared with
                // the original. Unity instead copies the serialized data into the clone.
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            Engine.DetachDepth++;
            try
            {
                root = CloneTree(srcRoot, null, map, pairs);
            }
            finally
            {
                Engine.DetachDepth--;
            }
            root.name = srcRoot.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
            }
            if (worldPositionStays)
            {
                root.transform.localPosition = srcRoot.transform.position;
                root.transform.localRotation = srcRoot.transform.rotation;
            }
            Engine.AttachClone(root, parent, worldPositionStays);
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, src.transform.GetType());
            go.mActiveSelf = src.mActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
            if (parent != null)
            {
                parent.Children.Add(go.transform);
                go.transform.SetParentInternal(parent);
            }
            foreach (Component c in src.mComponents)
            {
                if (c is Transform || c.mDestroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachTo(go);
                go.mComponents.Add(copy);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).SetEnabledSilently(((Behaviour)c).enabled);
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.Children)
            {
                CloneTree(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(ScriptableObject);
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral || (!engine && !IsSerialized(f)))
                    {
                        continue;
                    }
                    object value = f.GetValue(src);
                    if (!engine && value != null && !CanSerialize(value.GetType()))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(value, map, depth, engine));
                }
            }
        }

        private static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return CanSerialize(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return CanSerialize(t.GetGenericArguments()[0]);
            }
            return IsSerializableClass(t);
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth, bool engine)
        {
            if (value == null || value is string || value is Delegate)
            {
                return value;
            }
            Type valueType = value.GetType();
            if (valueType.IsValueType)
            {
                // A struct not marked Serializable is copied whole here. Unity's serializer skips
                // such a struct, so there the clone would keep the default value.
                if (valueType.IsPrimitive || valueType.IsEnum || IsEngineType(valueType) || !valueType.IsSerializable || depth > 10)
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(valueType);
                CopyFields(value, boxed, valueType, map, depth + 1);
                return boxed;
            }
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (depth > 10)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, engine), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1, engine));
                }
                return copy;
            }
            if (value is UnityEngine.Events.UnityEventBase)
            {
                return ((UnityEngine.Events.UnityEventBase)value).CloneWithPersistentCalls(o => map.TryGetValue(o, out mapped) ? (Object)mapped : o);
            }
            if (IsSerializableClass(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            if (engine && value is IDictionary)
            {
                return Activator.CreateInstance(type, value);
            }
            return value;
        }
    }
}
