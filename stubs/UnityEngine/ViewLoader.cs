// Stand-in for prefab assets: reads a view (see DESIGN.md, "Views") into a template tree that is not
// in the scene. Each line is "[!]path[: Component field=value ... Component ...]"; "." is the root,
// parents are made as needed, "!" makes a node start inactive, "@path" refers to another node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    static class ViewLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Load(string viewName, string[] lines)
        {
            var root = new GameObject(viewName, true);
            var assignments = new List<(Component target, string member, string value)>();
            int lineNo = 0;
            foreach (string raw in lines)
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                bool inactive = line.StartsWith("!");
                if (inactive) line = line.Substring(1);
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                GameObject node = Node(root, path);
                if (inactive) node.activeSelfValue = false;
                if (colon < 0) continue;
                Component current = null;
                foreach (string token in Tokens(line.Substring(colon + 1)))
                {
                    int eq = token.IndexOf('=');
                    if (eq < 0)
                    {
                        Type type = ComponentType(token) ?? throw new FormatException(viewName + ".prefab:" + lineNo + ": no component " + token);
                        current = type == typeof(Transform) ? node.transform : node.GetComponent(type);
                        if (current == null || current.GetType() != type)
                        {
                            current = (Component)Activator.CreateInstance(type);
                            current.Attach(node);
                        }
                    }
                    else if (current == null) throw new FormatException(viewName + ".prefab:" + lineNo + ": " + token + " names no component");
                    else assignments.Add((current, token.Substring(0, eq), token.Substring(eq + 1)));
                }
            }
            foreach (var a in assignments) Assign(root, a.target, a.member, a.value, viewName);
            return root;
        }

        static GameObject Node(GameObject root, string path)
        {
            if (path == "." || path == "") return root;
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    var go = new GameObject(part, true);
                    go.transform.parentValue = t;
                    t.children.Add(go.transform);
                    next = go.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        static IEnumerable<string> Tokens(string text)
        {
            var token = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in text)
            {
                if (ch == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) yield return token.ToString();
                    token.Clear();
                    any = false;
                    continue;
                }
                token.Append(ch);
                any = true;
            }
            if (any) yield return token.ToString();
        }

        public static Type ComponentType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type cached)) return cached;
                Type found = Search(name);
                if (found == null)
                {
                    foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                        try { Assembly.LoadFrom(dll); } catch (Exception) { }
                    found = Search(name);
                }
                types[name] = found;
                return found;
            }
        }

        static Type Search(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                // Component types are matched by their short class name, and the first
                // non-abstract, non-generic Component subclass found in the loaded assemblies
                // wins. Unity prefabs instead name each script by its asset GUID, so two classes
                // with the same name in different namespaces stay distinct there, while here both
                // names resolve to one type.
                foreach (Type t in all)
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition) return t;
            }
            return null;
        }

        static void Assign(GameObject root, Component target, string member, string text, string viewName)
        {
            Type owner = target.GetType();
            FieldInfo field = owner.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            for (Type t = owner; field == null && t != null; t = t.BaseType)
                field = t.GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            PropertyInfo property = field == null ? owner.GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
            Type type = field?.FieldType ?? property?.PropertyType ?? throw new FormatException(viewName + ".prefab: " + owner.Name + " has no member " + member);
            object value = Convert(root, type, text, viewName);
            if (field != null) field.SetValue(target, value);
            else property.SetValue(target, value);
        }

        static object Convert(GameObject root, Type type, string text, string viewName)
        {
            if (text.StartsWith("@")) return Reference(root, type, text.Substring(1), viewName);
            if (type == typeof(string)) return text.Replace("\\n", "\n");
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
            {
                float[] n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, parts.Length);
                    for (int i = 0; i < parts.Length; i++) array.SetValue(Convert(root, element, parts[i], viewName), i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (string part in parts) list.Add(Convert(root, element, part, viewName));
                return list;
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static object Reference(GameObject root, Type type, string path, string viewName)
        {
            Transform t = path == "." ? root.transform : root.transform.Find(path);
            if (t == null) throw new FormatException(viewName + ".prefab: no node " + path);
            if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return t.gameObject;
            if (type == typeof(Transform)) return t;
            return t.gameObject.GetComponent(type) ?? throw new FormatException(viewName + ".prefab: " + path + " has no " + type.Name);
        }
    }
}
