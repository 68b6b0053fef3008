using Photon.Pun;

public abstract partial class QuestTypeManager : MonoBehaviourPun
{
}
