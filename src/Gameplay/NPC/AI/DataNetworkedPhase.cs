using System;
using System.Runtime.CompilerServices;
using Photon.Pun;


namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Phase index shared over Photon; the setter raises OnPhaseChanged only on a real change.
    /// </summary>
    [Serializable]
    public class DataNetworkedPhase : BaseData, IPunSplitSerialize
    {
        public int currentPhase;
        
        public Action<int> OnPhaseChanged;

        public int CurrentPhase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentPhase;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Repeated network reads of the same phase raise no event.
                if(currentPhase == value)
                    return;

                currentPhase = value;
                OnPhaseChanged?.Invoke(currentPhase);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.SendNext(CurrentPhase);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            // Goes through the setter so remote clients also fire OnPhaseChanged.
            CurrentPhase = (int)stream.ReceiveNext();
        }
    }
}
