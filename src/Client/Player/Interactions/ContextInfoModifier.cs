/*
 * Base for pieces that edit a ContextInfoViewModel for one source. Init binds a modifier to a
 * GameObject, Modify writes into the model, DataChanged tells listeners to rebuild, and Dispose
 * releases bindings. The static TryModify resolves a GUID through the mod database first and then
 * the mutator database.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public abstract class ContextInfoModifier
    {
        /// <summary>
        /// Subclasses raise this whenever their bound source changes. It stays null until something
        /// subscribes, so each raise goes through ?.Invoke.
        /// </summary>
        public Action DataChanged;

        public abstract void Init(GameObject go);
        
        public abstract void Modify(ContextInfoViewModel c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfoViewModel TryModify(GUIDUnion guid, ContextInfoViewModel originalContextModel)
        {
            // The first match wins. When neither matches, each TryModify leaves result equal to
            // originalContextModel, so the final return hands back the original unchanged.
            if (ModContextModifier.TryModify(guid, originalContextModel, out var result))
            {
                return result;
            }
            
            if (MutatorContextModifier.TryModify(guid, originalContextModel, out result))
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Empty by default. Override it when Init subscribes to static or long-lived events, as
        /// EnhancementContextModifier does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
            
        }
    }
}
