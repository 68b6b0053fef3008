// Stand-in for the engine's UI (UnityEngine.UIElements): Q and Query, finding elements of a tree by type, name and class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    /// <summary>A query over an element's descendants: type, names, classes and extra filters, in tree order.</summary>
    public struct UQueryBuilder<T> : IEquatable<UQueryBuilder<T>> where T : VisualElement
    {
        private readonly VisualElement _root;
        private readonly List<Func<VisualElement, bool>> _filters;

        public UQueryBuilder(VisualElement visualElement)
        {
            _root = visualElement;
            _filters = new List<Func<VisualElement, bool>>();
        }

        private UQueryBuilder(VisualElement root, List<Func<VisualElement, bool>> filters)
        {
            _root = root;
            _filters = filters;
        }

        private UQueryBuilder<T> With(Func<VisualElement, bool> filter)
        {
            var list = new List<Func<VisualElement, bool>>(_filters ?? new List<Func<VisualElement, bool>>()) { filter };
            return new UQueryBuilder<T>(_root, list);
        }

        public UQueryBuilder<T> Class(string classname) => With(e => e.ClassListContains(classname));
        public UQueryBuilder<T> Name(string id) => With(e => e.name == id);
        public UQueryBuilder<T> Where(Func<T, bool> selectorPredicate) => With(e => e is T t && selectorPredicate(t));
        public UQueryBuilder<T> Visible() => With(e => e.visible);
        public UQueryBuilder<T> NotVisible() => With(e => !e.visible);
        public UQueryBuilder<T> Enabled() => With(e => e.enabledInHierarchy);
        public UQueryBuilder<T> NotEnabled() => With(e => !e.enabledInHierarchy);
        public UQueryBuilder<T> Focused() => With(e => e.focusController?.focusedElement == e);

        public UQueryBuilder<T2> OfType<T2>(string name = null, params string[] classes) where T2 : VisualElement
        {
            var filters = new List<Func<VisualElement, bool>>(_filters ?? new List<Func<VisualElement, bool>>());
            filters.Add(UQuery.Matcher(typeof(T2), name, classes));
            return new UQueryBuilder<T2>(_root, filters);
        }

        public UQueryBuilder<T2> OfType<T2>(string name = null, string className = null) where T2 : VisualElement
            => OfType<T2>(name, className == null ? null : new[] { className });

        /// <summary>The matches: the root itself first when it matches, then its descendants depth first.</summary>
        private IEnumerable<T> Matches()
        {
            if (_root == null) yield break;
            var filters = _filters ?? new List<Func<VisualElement, bool>>();
            foreach (var e in UQuery.Walk(_root))
            {
                if (e is T t && filters.All(f => f(e))) yield return t;
            }
        }

        public T First() => Matches().FirstOrDefault();
        public T Last() => Matches().LastOrDefault();
        public T AtIndex(int index) => Matches().Skip(index).FirstOrDefault();
        public List<T> ToList() => Matches().ToList();
        public void ToList(List<T> results) => results.AddRange(Matches());
        public UQueryState<T> Build() => new UQueryState<T>(Matches);
        public void ForEach(Action<T> funcCall) { foreach (var e in ToList()) funcCall(e); }
        public void ForEach<T2>(List<T2> result, Func<T, T2> funcCall) { foreach (var e in ToList()) result.Add(funcCall(e)); }
        public List<T2> ForEach<T2>(Func<T, T2> funcCall) => ToList().Select(funcCall).ToList();

        public bool Equals(UQueryBuilder<T> other) => _root == other._root && ReferenceEquals(_filters, other._filters);
        public override bool Equals(object obj) => obj is UQueryBuilder<T> q && Equals(q);
        public override int GetHashCode() => _root?.GetHashCode() ?? 0;
    }

    /// <summary>A built query that can be run again on the current tree.</summary>
    public struct UQueryState<T> : IEnumerable<T> where T : VisualElement
    {
        private readonly Func<IEnumerable<T>> _run;

        internal UQueryState(Func<IEnumerable<T>> run) { _run = run; }

        private IEnumerable<T> Run() => _run == null ? Enumerable.Empty<T>() : _run();

        public T First() => Run().FirstOrDefault();
        public T Last() => Run().LastOrDefault();
        public T AtIndex(int index) => Run().Skip(index).FirstOrDefault();
        public List<T> ToList() => Run().ToList();
        public void ToList(List<T> results) => results.AddRange(Run());
        public void ForEach(Action<T> funcCall) { foreach (var e in ToList()) funcCall(e); }
        public List<T2> ForEach<T2>(Func<T, T2> funcCall) => ToList().Select(funcCall).ToList();
        /// <summary>
        /// RebuildOn ignores its argument and returns this same state, so the query keeps running
        /// on the root it was built from. Unity instead returns a state that applies the same rules
        /// under the element passed in.
        /// </summary>
        public UQueryState<T> RebuildOn(VisualElement element) => this;
        public IEnumerator<T> GetEnumerator() => ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The tree walk and match rule shared by Q and Query.</summary>
    public static class UQuery
    {
        internal static IEnumerable<VisualElement> Walk(VisualElement root)
        {
            var stack = new Stack<VisualElement>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var e = stack.Pop();
                yield return e;
                var kids = e.HierarchyChildren;
                for (int i = kids.Count - 1; i >= 0; i--) stack.Push(kids[i]);
            }
        }

        internal static Func<VisualElement, bool> Matcher(Type type, string name, string[] classes)
        {
            return e => type.IsInstanceOfType(e)
                && (string.IsNullOrEmpty(name) || e.name == name)
                && (classes == null || classes.All(c => c == null || e.ClassListContains(c)));
        }
    }

    /// <summary>Q and Query on an element.</summary>
    public static class UQueryExtensions
    {
        public static T Q<T>(this VisualElement e, string name = null, params string[] classes) where T : VisualElement
            => e.Query<T>(name, classes).First();

        public static VisualElement Q(this VisualElement e, string name = null, params string[] classes)
            => e.Query<VisualElement>(name, classes).First();

        public static T Q<T>(this VisualElement e, string name = null, string className = null) where T : VisualElement
            => e.Query<T>(name, className).First();

        public static VisualElement Q(this VisualElement e, string name = null, string className = null)
            => e.Query<VisualElement>(name, className).First();

        public static UQueryBuilder<VisualElement> Query(this VisualElement e, string name = null, params string[] classes)
            => e.Query<VisualElement>(name, classes);

        public static UQueryBuilder<VisualElement> Query(this VisualElement e, string name = null, string className = null)
            => e.Query<VisualElement>(name, className);

        public static UQueryBuilder<T> Query<T>(this VisualElement e, string name = null, params string[] classes) where T : VisualElement
        {
            if (e == null) throw new ArgumentNullException(nameof(e));
            return new UQueryBuilder<VisualElement>(e).OfType<T>(name, classes);
        }

        public static UQueryBuilder<T> Query<T>(this VisualElement e, string name = null, string className = null) where T : VisualElement
        {
            if (e == null) throw new ArgumentNullException(nameof(e));
            return new UQueryBuilder<VisualElement>(e).OfType<T>(name, className);
        }

        public static UQueryBuilder<VisualElement> Query(this VisualElement e) => new UQueryBuilder<VisualElement>(e);
    }
}
