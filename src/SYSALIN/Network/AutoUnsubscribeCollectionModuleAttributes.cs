using System;
using System.Reflection;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Network
{
    /// <summary>
    /// Subscribing a listener's marked methods to a module's state changes through an
    /// AutoUnsubscribeCollection.
    /// </summary>
    public static class AutoUnsubscribeCollectionModuleAttributes
    {
        /// <summary>
        /// Calls every method of the target that carries TAttribute whenever the module's state
        /// changes, until the collection is disposed. Each parameter is filled by its type: the
        /// module's Functionality, its powered flag (bool) or the module itself.
        /// </summary>
        public static void AddAllMethodsWithAttribute<TAttribute>(this AutoUnsubscribeCollection listeners, CellModule module, object target)
            where TAttribute : Attribute
        {
            if (module == null || target == null)
            {
                return;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo method in target.GetType().GetMethods(flags))
            {
                if (method.GetCustomAttribute<TAttribute>(true) == null)
                {
                    continue;
                }
                MethodInfo marked = method;
                Action<CellModule> handler = changed => marked.Invoke(target, Arguments(marked, changed));
                module.StateChanged += handler;
                listeners.Add(() => module.StateChanged -= handler);
            }
        }

        private static object[] Arguments(MethodInfo method, CellModule module)
        {
            ParameterInfo[] parameters = method.GetParameters();
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (type == typeof(Functionality))
                {
                    arguments[i] = module.CurrentFunctionality;
                }
                else if (type == typeof(bool))
                {
                    arguments[i] = module.CurrentState == ModuleState.On;
                }
                else if (type.IsInstanceOfType(module))
                {
                    arguments[i] = module;
                }
                else
                {
                    arguments[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
                }
            }
            return arguments;
        }
    }
}
