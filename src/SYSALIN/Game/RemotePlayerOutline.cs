/*
 * Turns the outline components on when the local player comes near and off when it moves away,
 * with a gap between the two distances.
 */
using Knife.HDRPOutline.Core;
using UnityEngine;

namespace SYSALIN.Game
{
    public class RemotePlayerOutline : MonoBehaviour
    {
        [SerializeField] public float minDistance;
        [SerializeField] public float treshhold;
        [SerializeField] public OutlineObject[] outlineObjects;
        public bool isVisible;
        
        public void Update()
        {
            var lp = LocalPlayerIndex.Get();
            // Does nothing while no local player exists.
            if(!lp) return;
            var distance = Vector3.Distance(lp.transform.position, transform.position);
            // Between treshhold and minDistance state is kept: with 10 and 15, a player at 12
            // keeps the outline as it was.
            if(distance < treshhold)
            {
                // isVisible keeps the outlines from being switched again every frame.
                if(isVisible) return;
                foreach(var x in outlineObjects) x.enabled = true;
                isVisible = true;
            }
            else if(distance > minDistance)
            {
                if(!isVisible) return;
                foreach(var x in outlineObjects) x.enabled = false;
                isVisible = false;
            }
        }
    }
}
