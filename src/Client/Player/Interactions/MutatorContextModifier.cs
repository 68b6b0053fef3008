/*
 * Fills the context info from a Mutator's base data, with the name as header and the description
 * as subtitle. For power core mutators it uses the module prefab's icon and description instead.
 * The static TryModify builds one for a GUID found in the runtime mutator database.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

using Gameplay.Mutators;
using SYSALIN.Game;
using Gameplay.Power;
using SYSALIN.Space;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    public class MutatorContextModifier : ContextInfoModifier
    {
        public Mutator _mutator;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Stores whatever GetComponent returns, and Modify copes with null.
            this.Init(go.GetComponent<Mutator>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(Mutator m)
        {
            this._mutator = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel contextInfo)
        {
            // ReferenceEquals tests the plain reference and bypasses any == overload the type may
            // have. The Mutator made with new in TryModify is therefore judged only by whether the
            // reference exists.
            if (!ReferenceEquals(this._mutator, null) && this._mutator.BaseData != null)
            {
                contextInfo.Header = this._mutator.BaseData.Name;
                contextInfo.Subtitle = this._mutator.BaseData.ContextInfoDescription;

                // Power core data overrides the icon, clears SecondaryName and replaces the
                // subtitle that was just set.
                if (this._mutator.BaseData is PowerCoreMutatorData data)
                {
                    PowerCoreModule prefabModule = data.Module;

                    contextInfo.Icon = prefabModule.IconSprite;
                    contextInfo.SecondaryName = null;
                    contextInfo.Subtitle = prefabModule.DescriptionText;
                    return;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryModify(GUIDUnion guid, ContextInfoViewModel originalContextModel, out ContextInfoViewModel resultContextInfo)
        {
            // Set first so a GUID that is not in the database returns the original model.
            resultContextInfo = originalContextModel;

            if (ContextInfoDatabase.RuntimeDB.Mutators.HasValue(guid, out var mutatorData))
            {
                // Wraps the database data in a new Mutator, so no scene object is needed.
                resultContextInfo = new ContextInfoViewModel(originalContextModel, modifier: new MutatorContextModifier {
                    _mutator = new Mutator {BaseData = mutatorData},
                });
                return true;
            }

            return false;
        }
    }
}
