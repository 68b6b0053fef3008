/*
 * Shows a payload missile effect's tooltip model: the effect name as header, the short description
 * as subtitle and its list lines in the stats block. The static TryModify finds a payload by GUID
 * in the runtime database, loads it and binds a new modifier to the loaded prefab's effect
 * component.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Gameplay.CompositeWeapons.Effects;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship.Object;

namespace Client.Player.Interactions
{
    public class PayloadContextModifier : ContextInfoModifier
    {
        public PayloadMissileGameplayEffect payloadEffect;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            this.Init(go.GetComponent<PayloadMissileGameplayEffect>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(PayloadMissileGameplayEffect payloadEffect)
        {
            this.payloadEffect = payloadEffect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel contextInfo)
        {
            // Without an effect or a tooltip model, the model is left untouched.
            if (this.payloadEffect != null && this.payloadEffect.TooltipModel != null)
            {
                contextInfo.Header = $"{this.payloadEffect.TooltipModel.EffectName}";
                contextInfo.Subtitle = this.payloadEffect.TooltipModel.ShortDescription;
                // A new builder replaces the stats block, so stat lines written by earlier
                // modifiers are dropped.
                var stringBuilder = new StringBuilder();
                foreach (string text in this.payloadEffect.TooltipModel.ListData)
                {
                    stringBuilder.AppendLine(text);
                }
                contextInfo.StatsBlock = stringBuilder;
            }
        }

        /// <summary>
        /// Loads the payload asset and reads the result right away; a later match replaces an
        /// earlier one. The method returns true when a payload matched the GUID, otherwise false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryModify(GUIDUnion guid, ContextInfoViewModel originalContextModel, out ContextInfoViewModel resultContextInfo)
        {
            resultContextInfo = originalContextModel;
            bool found = false;

            ContextInfoDatabase db = ContextInfoDatabase.RuntimeDB;

            // Every payload is visited, because the loop does not stop at the first match.
            foreach (var payload in db.Payloads.data)
            {
                if (guid == payload.GUID)
                {
                    // Load runs before Reference.Result is read, and the result is used right away
                    // on the next line.
                    payload.Load(Content.Content.PersistentService);
                    // Built from the GUID, the original's DataSource and the new modifier, rather
                    // than copied from the original model.
                    resultContextInfo = new ContextInfoViewModel(guid, originalContextModel.DataSource, new PayloadContextModifier { payloadEffect = payload.Reference.Result.GetComponent<PayloadMissileGameplayEffect>()});
                    found = true;
                }
            }

            return found;
        }
    }
}
