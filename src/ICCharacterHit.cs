using UnityEngine;

/// <summary>
/// Receives hits on a character's body; removed when the character dies.
/// </summary>
public class ICCharacterHit : MonoBehaviour
{
}
