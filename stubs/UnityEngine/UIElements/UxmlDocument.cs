// Stand-in for the engine's UXML import (UnityEngine.UIElements): reads a .uxml file with System.Xml and builds its elements when a VisualTreeAsset is cloned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    /// <summary>
    /// A parsed .uxml file: its element nodes and its templates. Elements are made by the UxmlFactory whose qualified
    /// name is the tag (the xmlns prefix's namespace + the local name), else by the VisualElement type of that full name,
    /// then given their attributes through the nearest UxmlTraits of their type. Template/Instance clone another file (AttributeOverrides are not read).
    /// </summary>
    internal sealed class UxmlDocument
    {
        private static readonly Dictionary<string, IUxmlFactory> s_Factories = new Dictionary<string, IUxmlFactory>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static int s_AssemblyCount;

        private readonly List<XElement> _elements;
        private readonly Dictionary<string, VisualTreeAsset> _templates = new Dictionary<string, VisualTreeAsset>();

        private UxmlDocument(string path, XElement root)
        {
            Path = path;
            _elements = root.Elements().Where(e => e.Name.LocalName != "Template" && IsElement(e)).ToList();
            foreach (var template in root.Elements().Where(e => e.Name.LocalName == "Template"))
            {
                var name = (string)template.Attribute("name");
                var src = (string)template.Attribute("src") ?? (string)template.Attribute("path");
                if (string.IsNullOrEmpty(src)) throw new FormatException($"{path}: Template '{name}' has no src");
                var asset = VisualTreeAsset.LoadFile(ResolveSource(path, src));
                _templates[name ?? asset.name] = asset;
            }
        }

        public string Path { get; }

        /// <summary>Reads the file at <paramref name="fullPath"/>.</summary>
        public static UxmlDocument Read(string fullPath)
        {
            var root = XDocument.Load(fullPath).Root;
            if (root == null || root.Name.LocalName != "UXML") throw new FormatException($"{fullPath}: the root element is not UXML");
            return new UxmlDocument(fullPath, root);
        }

        /// <summary>Finds a file by a path that is absolute, or relative to the working folder, the program's folder or a folder above them (the repository).</summary>
        public static string Find(string path)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (System.IO.Path.IsPathRooted(path)) return File.Exists(path) ? path : null;
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = System.IO.Path.Combine(dir.FullName, path);
                    if (File.Exists(candidate)) return System.IO.Path.GetFullPath(candidate);
                }
            }
            return null;
        }

        /// <summary>A template's src: relative to the including file, or a project path ("/Assets/..." or "project://database/...").</summary>
        private static string ResolveSource(string including, string src)
        {
            src = Uri.UnescapeDataString(src.Split('?')[0]);
            const string project = "project://database/";
            if (src.StartsWith(project, StringComparison.Ordinal)) src = src.Substring(project.Length);
            var relative = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(including) ?? ".", src));
            if (File.Exists(relative)) return relative;
            return Find(src.TrimStart('/')) ?? throw new FileNotFoundException($"{including}: template source not found", src);
        }

        /// <summary>Adds the file's elements to <paramref name="target"/>.</summary>
        public int CloneInto(VisualElement target, VisualTreeAsset owner)
        {
            var cc = new CreationContext(target, owner);
            foreach (var e in _elements) target.Add(Create(e, cc));
            return _elements.Count;
        }

        private VisualElement Create(XElement node, CreationContext cc)
        {
            var bag = new Bag(node);
            VisualElement ve;
            if (node.Name.LocalName == "Instance")
            {
                var templateName = (string)node.Attribute("template");
                if (templateName == null || !_templates.TryGetValue(templateName, out var template))
                    throw new FormatException($"{Path}: Instance of unknown template '{templateName}'");
                var container = new TemplateContainer(templateName) { templateSource = template };
                TraitsOf(typeof(TemplateContainer)).Init(container, bag, cc);
                template.CloneTree(container);
                ve = container;
            }
            else
            {
                var qualified = string.IsNullOrEmpty(node.Name.NamespaceName) ? node.Name.LocalName : node.Name.NamespaceName + "." + node.Name.LocalName;
                var factory = FindFactory(qualified);
                if (factory != null)
                {
                    ve = factory.Create(bag, cc);
                }
                else
                {
                    var type = FindType(qualified) ?? throw new FormatException($"{Path}: no UxmlFactory or VisualElement type for <{qualified}>");
                    ve = (VisualElement)Activator.CreateInstance(type);
                    TraitsOf(type)?.Init(ve, bag, cc);
                }
            }
            ve.visualTreeAssetSource = cc.visualTreeAsset;
            foreach (var child in node.Elements().Where(IsElement)) ve.Add(Create(child, cc));
            return ve;
        }

        /// <summary>Style sheets and an Instance's AttributeOverrides are not elements of the tree.</summary>
        private static bool IsElement(XElement node) => node.Name.LocalName != "Style" && node.Name.LocalName != "AttributeOverrides";

        /// <summary>The UxmlTraits nested in the type or the nearest base that has one.</summary>
        private static UxmlTraits TraitsOf(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var nested = t.GetNestedType("UxmlTraits", BindingFlags.Public | BindingFlags.NonPublic);
                if (nested != null && typeof(UxmlTraits).IsAssignableFrom(nested) && !nested.IsAbstract && !nested.ContainsGenericParameters
                    && nested.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    return (UxmlTraits)Activator.CreateInstance(nested, true);
                }
            }
            return null;
        }

        private static void Refresh()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies.Length == s_AssemblyCount) return;
            s_AssemblyCount = assemblies.Length;
            s_Factories.Clear();
            s_Types.Clear();
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (var t in types)
                {
                    if (t.IsAbstract || t.ContainsGenericParameters) continue;
                    if (typeof(VisualElement).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && t.FullName != null)
                    {
                        var key = t.FullName.Replace('+', '.');
                        if (!s_Types.ContainsKey(key)) s_Types[key] = t;
                    }
                    if (typeof(IUxmlFactory).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        try
                        {
                            var factory = (IUxmlFactory)Activator.CreateInstance(t);
                            var key = string.IsNullOrEmpty(factory.uxmlNamespace) ? factory.uxmlName : factory.uxmlNamespace + "." + factory.uxmlName;
                            if (!s_Factories.ContainsKey(key)) s_Factories[key] = factory;
                        }
                        catch (Exception)
                        {
                            // a factory that cannot be made here is not offered, as the engine skips it
                        }
                    }
                }
            }
        }

        private static IUxmlFactory FindFactory(string qualified)
        {
            Refresh();
            return s_Factories.TryGetValue(qualified, out var f) ? f : null;
        }

        private static Type FindType(string qualified)
        {
            Refresh();
            return s_Types.TryGetValue(qualified, out var t) ? t : null;
        }

        /// <summary>The attributes of one UXML node.</summary>
        private sealed class Bag : IUxmlAttributes
        {
            private readonly Dictionary<string, string> _values;

            public Bag(XElement node) => _values = node.Attributes().Where(a => !a.IsNamespaceDeclaration).ToDictionary(a => a.Name.LocalName, a => a.Value);

            public bool TryGetAttributeValue(string attributeName, out string value) => _values.TryGetValue(attributeName, out value);
        }
    }
}
