/*
 * Holds cycle durations for the recycler and copier modules, with closing, working and opening
 * each stored as a separate float for both modules.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ModuleConfigTable", menuName = "CG/Data Tables/ModuleConfigTable")]
public class ModuleConfigTable : DataTable <ModuleConfigTable> {
	[SerializeField] public float recyclerClosingDuration;
	[SerializeField] public float recyclerWorkingDuration;
	[SerializeField] public float recyclerOpeningDuration;
	[SerializeField] public float copierClosingDuration;
	[SerializeField] public float copierWorkingDuration;
	[SerializeField] public float copierOpeningDuration;
}
