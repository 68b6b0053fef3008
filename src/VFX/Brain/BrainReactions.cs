/*
 * Holds the settings and state for a module's reaction effects: paired sound-event fields, a
 * defect system reference, sound and kill-shot timings, a set of diodes, and the owning module.
 * Initialize is the shown entry point; it binds the component to a module and marks it active.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using Gameplay.Defects;
using UnityEngine;

namespace VFX.Brain
{
	public class BrainReactions : MonoBehaviour, IModuleStateListener
	{
		[SerializeField]
		public bool useSounds;

		/// <summary>
		/// Each string path field names, in its EventRef MigrateTo, the EventReference field that
		/// pairs with it.
		/// </summary>
		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "killShotEventReference")]
		public string killShotEventPath;

		[SerializeField]
		public FMODUnity.EventReference killShotEventReference;

		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "defectEventReference")]
		public string defectEventPath;

		[SerializeField]
		public FMODUnity.EventReference defectEventReference;

		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "defectFixedEventReference")]
		public string defectFixedEventPath;

		[SerializeField]
		public FMODUnity.EventReference defectFixedEventReference;

		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "moduleOnEventReference")]
		public string moduleOnEventPath;

		[SerializeField]
		public FMODUnity.EventReference moduleOnEventReference;

		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "moduleOffEventReference")]
		public string moduleOffEventPath;

		[SerializeField]
		public FMODUnity.EventReference moduleOffEventReference;

		[SerializeField]
		[FMODUnity.EventRef(MigrateTo = "aggroEventReference")]
		public string aggroEventPath;

		[SerializeField]
		public FMODUnity.EventReference aggroEventReference;

		[SerializeField]
		public DefectSystem defectSystem;

		[SerializeField]
		public float soundDuration;

		[SerializeField]
		public float killShotDelay;

		[SerializeField]
		public Diode[] diodes;

		public OrbitObject _thisOrbitObject;

		public readonly AutoUnsubscribeCollection _listeners;

		public float _stopBlinkingTimeStamp;

		public bool _isActive;

		public CellModule ownerModule;
	
		/// <summary>
		/// Right after this call, _isActive is true only if a module was given. A null module
		/// leaves ownerModule empty and the component inactive.
		/// </summary>
		public void Initialize(CellModule module)
		{
			ownerModule = module;
			_isActive = module != null;
		}
	}
}
