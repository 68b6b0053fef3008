/*
 * Keeps an NPC stopped by ticking one ActStop each frame. It never completes, and
 * TryActivateBehaviour rejects every command, so no command can select it.
 */
using UnityEngine;

namespace Gameplay.NPC.AI
{
	public class BehIdle : BaseBehaviour
	{
		public ActStop stopAction;

		public override NPCState State => NPCState.Idle;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);

			stopAction = new ActStop();
			stopAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			stopAction.Tick();
		}

		/*
		 * Idle never completes, Idle is always default last task
		*/
		public override bool IsCompleted()
		{
			// Returning false keeps Idle running until another behaviour replaces it.
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			return false;
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);

			stopAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);

			stopAction.ReadData(stream, info);
		}
	}
}
