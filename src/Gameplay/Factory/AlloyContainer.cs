using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// A carried container of alloy; recycling adds to it.
    /// </summary>
    public class AlloyContainer : MonoBehaviour
    {
        public int AlloyAmount;
    }
}
