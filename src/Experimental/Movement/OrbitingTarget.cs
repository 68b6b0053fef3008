/*
 * Holds a move flag, a speed and a next point as inspector-editable values, and runs in edit mode
 * too. Its Start and Update bodies are empty, so this component changes neither those values nor
 * the transform.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Experimental.Movement
{
    [ExecuteInEditMode]
    public class OrbitingTarget : MonoBehaviour
    {

      [SerializeField] public bool Move;
      [SerializeField] public float Speed;
      [SerializeField]public Vector3 NextPoint;
        #region Unity lifecycle
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start() 
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
        }
        #endregion
    }
}
