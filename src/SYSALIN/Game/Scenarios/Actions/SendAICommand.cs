/*
 * Gives an order to NPC ships. Invoke resolves agentsToCommand against the owner and the context,
 * takes each selected object's SpaceCraft component and that craft's SSAI, and cancels the AI's
 * current command. It then lets the subclass send its own command. At load time the same selection
 * is passed to the scenario through LoadDynamicContent.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using ResourceAssets;
using UnityEngine;
using Gameplay.NPC.AI;
using UnityEngine.Serialization;
using static SYSALIN.Game.Scenarios.Actions.SendAICommand;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public abstract class SendAICommand : AbstractScenarioClassifierAction, IDynamicScenarioLogic
	{
		[SerializeField] public SpaceCraftSelection agentsToCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			foreach (var spaceCraft in agentsToCommand.GetSelection(Owner, context))
			{
				Space.SpaceCraft craft = spaceCraft.GetComponent<Space.SpaceCraft>();
				NpcAI ai = craft.SSAI;
				// The current command is cancelled before the new one is sent, so the subclass's
				// command is sent to an AI with no command in progress.
				ai.CancelCurrentCommand();
				SendSpecializedCommand(ai, context);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
		{
			if (scenario is null)
			{
				throw new ArgumentNullException(nameof(scenario));
			}

			scenario.LoadDynamicContent(agentsToCommand);
		}

		public abstract void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context);
	}
}
