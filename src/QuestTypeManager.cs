using Photon.Pun;

public abstract class QuestTypeManager : MonoBehaviourPun
{
}
