// Stand-in for the TypeReferences package (TypeReferences): a serialisable reference to a class, held by its name.
using System;

namespace TypeReferences
{
    /// <summary>
    /// A class kept by its assembly-qualified name and resolved to a System.Type when read.
    /// </summary>
    [Serializable]
    public class ClassTypeReference
    {
        public string TypeNameAndAssembly;

        public ClassTypeReference()
        {
        }

        public ClassTypeReference(Type type)
        {
            Type = type;
        }

        public ClassTypeReference(string assemblyQualifiedClassName)
        {
            TypeNameAndAssembly = assemblyQualifiedClassName;
        }

        /// <summary>
        /// The class, or null when none is set or the name no longer resolves.
        /// </summary>
        public Type Type
        {
            get => string.IsNullOrEmpty(TypeNameAndAssembly) ? null : Type.GetType(TypeNameAndAssembly, false);
            set => TypeNameAndAssembly = value?.AssemblyQualifiedName;
        }

        /// <summary>
        /// Whether the given type is the referenced class or derives from it.
        /// </summary>
        public bool TypeMatch(Type type)
        {
            Type referenced = Type;
            return referenced != null && type != null && referenced.IsAssignableFrom(type);
        }

        public static implicit operator Type(ClassTypeReference reference)
        {
            return reference?.Type;
        }

        public static implicit operator ClassTypeReference(Type type)
        {
            return new ClassTypeReference(type);
        }

        public override string ToString()
        {
            return Type?.FullName ?? "(None)";
        }
    }

    /// <summary>
    /// Base of the attributes that limit which classes a reference field accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public abstract class ClassTypeConstraintAttribute : Attribute
    {
        public bool AllowAbstract { get; set; }

        public virtual bool IsConstraintSatisfied(Type type)
        {
            return AllowAbstract || !type.IsAbstract;
        }
    }

    /// <summary>
    /// Accepts classes that derive from the given base.
    /// </summary>
    public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
    {
        public ClassExtendsAttribute()
        {
        }

        public ClassExtendsAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; }

        public override bool IsConstraintSatisfied(Type type)
        {
            return base.IsConstraintSatisfied(type) && (BaseType == null || (BaseType.IsAssignableFrom(type) && type != BaseType));
        }
    }
}
