 /*
  * Holds designer-set colors and lens-flare assets for NPC ship AI states, created as an asset
  * from the editor menu, and looks them up by state. Two lookups serve different state enums.
  * GetStateColor and GetStateLensFlare take InterceptorController.State, while
  * GetNPCStateLensFlare maps NPCState onto the same three flare pairs. Each flare has a small and
  * a large variant, chosen by the isLarge flag. States with no mapping return Color.clear or null,
  * so callers must handle both.
  */
 using SYSALIN.Game.SpaceObjects.Controllers;
 using Gameplay.NPC.AI;
 using UnityEngine;
 using UnityEngine.Rendering;
 
 namespace Gameplay.DataTables
 {
     [CreateAssetMenu(fileName = "NpcShipTable", menuName = "CG/Data Tables/Npc Ship Table")]
     public class NpcShipTable : DataTable<NpcShipTable>
     {
         [SerializeField]
         public Color patrolColor;

         [SerializeField]
         public Color investigateColor;

         [SerializeField]
         public Color aggressiveColor;

         [SerializeField]
         public Color collectColor;

         [SerializeField]
         public Color escapeColor;


         [Header("Small")]
         [SerializeField]
         public LensFlareDataSRP patrolLensFlare_small;

         [SerializeField]
         public LensFlareDataSRP investigateLensFlare_small;

         [SerializeField]
         public LensFlareDataSRP aggressiveLensFlare_small;


         [Header("Large")]
         [SerializeField]
         public LensFlareDataSRP patrolLensFlare_large;

         [SerializeField]
         public LensFlareDataSRP investigateLensFlare_large;

         [SerializeField]
         public LensFlareDataSRP aggressiveLensFlare_large;


         [Header("Investigate")]
         public float attentionMultiplier =  1;
         
         public Color GetStateColor(InterceptorController.State state)
         {
             switch(state)
             {
                 case InterceptorController.State.Patrol:
                     return patrolColor;
                 case InterceptorController.State.Investigate:
                     return investigateColor;
                 case InterceptorController.State.Aggressive:
                     return aggressiveColor;
                 case InterceptorController.State.Collect:
                     return collectColor;
                 case InterceptorController.State.Escape:
                     return escapeColor;
                 // Any other state value yields Color.clear, which is fully transparent.
                 default:
                     return Color.clear;
             }
         }

         /// <summary>
         /// isLarge chooses between the _large and _small field of the same state; for example,
         /// Investigate with isLarge false returns investigateLensFlare_small.
         /// </summary>
         public LensFlareDataSRP GetStateLensFlare(InterceptorController.State state, bool isLarge)
         {
             switch (state)
             {
                 case InterceptorController.State.Patrol:
                     return isLarge ? patrolLensFlare_large : patrolLensFlare_small;
                 case InterceptorController.State.Investigate:
                     return isLarge ? investigateLensFlare_large : investigateLensFlare_small;
                 case InterceptorController.State.Aggressive:
                     return isLarge ? aggressiveLensFlare_large : aggressiveLensFlare_small;
                 // Collect and Escape have colors but no flare fields, so they land here and
                 // return null, as does any other unlisted state.
                 default:
                     return null;
             }
         }

         public LensFlareDataSRP GetNPCStateLensFlare(NPCState state, bool isLarge)
         {
             switch (state)
             {
                 // Idle shares the patrol flares, Chase shares the investigate flares and Attack
                 // uses the aggressive ones; any other NPCState returns null.
                 case NPCState.Idle:
                 case NPCState.Patrol:
                     return isLarge ? patrolLensFlare_large : patrolLensFlare_small;
                 case NPCState.Chase:
                 case NPCState.Investigate:
                     return isLarge ? investigateLensFlare_large : investigateLensFlare_small;
                 case NPCState.Attack:
                     return isLarge ? aggressiveLensFlare_large : aggressiveLensFlare_small;
                 default:
                     return null;
             }
         }
     }
 }
