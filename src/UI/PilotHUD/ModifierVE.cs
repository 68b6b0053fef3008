/*
 * One row of the modifier list, showing a stat's name, icon and current value. Init resolves the
 * display style for the stat type and keeps the type. PilotHUD uses it to find the row by querying
 * ModifierVE elements for a matching statType, and the UpdateValue overloads then refresh the
 * number.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class ModifierVE : StateVE
    {
        public Label label;
        public Label valueLabel;
        public VisualElement icon;

        public int statType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(int statType, int severity)
        {
            var style =  StatTypeIndexer.TryGetStyle(statType);
            if (style != null)
            {
                label.text = style.DisplayText;
                style.StyleVisualElement(icon);
            }
            else
            {
                // Fallback when no style exists for the stat type; the icon keeps its default
                // look.
                label.text = "Unknown".ToUpper();
            }
            
            this.statType = statType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(StatMod d)
        {
            // Shows the value of Original.
            UpdateValue(d.Original); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateValue(ModifiableFloat floatModifiable)
        {
            valueLabel.text = floatModifiable.Value.ToString(StatTypeField.DefaultFormatingFloat);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateValue(ModifiableInt intModifiable)
        {
            valueLabel.text = intModifiable.Value.ToString(StatTypeField.DefaultFormatingInt);

        }
    }
}
