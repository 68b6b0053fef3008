using UnityEngine;

namespace FPST
{
   /// <summary>
   /// The moving step: every object goes from StartPoint towards EndPoint at Speed and starts
   /// over at StartPoint once it is more than dist away from it.
   /// </summary>
   public partial class FPSMover
   {
      public void Move()
      {
         if (StartPoint == null || EndPoint == null)
         {
            return;
         }

         float step = Speed * (UseFixedUpdate ? Time.fixedDeltaTime : Time.deltaTime);
         Vector3 direction = (EndPoint.position - StartPoint.position).normalized;
         foreach (GameObject movingObject in movingObjects)
         {
            if (movingObject == null)
            {
               continue;
            }

            Transform t = movingObject.transform;
            t.position += direction * step;
            if (Vector3.Distance(t.position, StartPoint.position) > dist)
            {
               t.position = StartPoint.position;
            }
         }
      }
   }
}
