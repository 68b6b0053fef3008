/*
 * Shows a CarryableMod's icon and tooltip as the context info. It refreshes when mods are added,
 * removed, shown, or have their tooltip variables updated. The static TryModify builds one for a
 * GUID found in the runtime mod database, bound to the mod prefab's component.
 */
using SYSALIN.Game;
using Gameplay.CompositeWeapons;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class ModContextModifier : ContextInfoModifier
    {
        public CarryableMod targetCarryableMod;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Resolves the component on the GameObject and hands off to the typed Init.
            this.Init(go.GetComponent<CarryableMod>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged(object value)
        {
            this.OnChanged();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(CarryableMod targetMod)
        {
            // All four events route to the same refresh, and none of them is removed here.
            targetMod.OnModAdded += this.OnChanged;
            targetMod.OnModRemoved += this.OnChanged;
            targetMod.OnShownChanged += this.OnChanged;
            targetMod.OnTooltipVariablesUpdated += this.OnChanged;

            // Set after subscribing. Modify reads it and does nothing while it is null.
            this.targetCarryableMod = targetMod;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel contextInfo)
        {
            if (this.targetCarryableMod != null)
            {
                // A null ItemIcon keeps the icon already in the model.
                if (this.targetCarryableMod.ItemIcon != null)
                {
                    contextInfo.Icon = this.targetCarryableMod.ItemIcon;
                }

                contextInfo.Header = this.targetCarryableMod.Tooltip;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryModify(GUIDUnion guid, ContextInfoViewModel originalContextModel, out ContextInfoViewModel resultContextInfo)
        {
            // Set first so every false return hands back the original model.
            resultContextInfo = originalContextModel;

            if (ContextInfoDatabase.RuntimeDB.Mods.HasValue(guid, out var modData))
            {
                var targetMod = modData.Prefab.GetComponent<CarryableMod>();

                if (targetMod == null)
                {
                    // The database entry exists but its prefab has no CarryableMod, so no info can
                    // be built.
                    Debug.LogError("Invalid target mod instance.");
                    return false;
                }     

                // A prefab that implements IShowableMod and reports it should not be shown is
                // treated as no match, which lets the caller try the next source.
                if (modData.Prefab.TryGetComponent<IShowableMod>(out var showable) && showable.ShowMod() == false)
                {
                    return false;
                }

                // A fresh modifier is made for each call, bound to the prefab rather than to an
                // instance in the world.
                ModContextModifier tmpSer = new ModContextModifier();
                tmpSer.Init(targetMod);

                resultContextInfo = new ContextInfoViewModel(originalContextModel, modifier: tmpSer);
                return true;
            }

            return false;
        }
    }
}
