/*
 * Defines the client actors for ship objects: a generic MonoBehaviour base that holds the
 * environmental object it shows, a carryable layer that adds inspector events and hologram and
 * highlight references, and a resource container actor split into parts. The base lifecycle
 * methods are virtual and empty, so subclasses override them to add behaviour. Highlighting
 * switches an outline component and a highlight object together, and skips whichever one is not
 * assigned.
 */
namespace SYSALIN.Client.Ship.Objects
{
	public abstract partial class AbstractCarryableObjectActor<T> : AbstractObjectActor<T>, ICarryableObjectActor where T : SYSALIN.Objects.CarryableObject
	{
		[UnityEngine.SerializeField]
		public UnityEngine.Renderer baseRenderer;

		[UnityEngine.SerializeField]
		public SYSALIN.Client.Utils.CsObjectReference specificSocket;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent onDropped;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent onSocketCarried;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent onSpecificSocketCarried;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent onPlayerCarried;

		[UnityEngine.TooltipAttribute("Triggers when inserted into module, and module switching power state")]
		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent<bool> onModuleSocketPowered;

		public UnityEngine.Transform hologramContainer;

		public UnityEngine.Transform baseHologram;

		public Knife.HDRPOutline.Core.OutlineObject baseOutlineObject;

		public UnityEngine.Transform highlightObject;

		public UnityEngine.GameObject twinkleEffect;

		public SYSALIN.Ship.Modules.CellModule connectedModule;

		/// <summary>
		/// Each reference is null-checked on its own, so a prefab with only an outline, or only a
		/// highlight object, still toggles the one it has.
		/// </summary>
		public void ToggleHighlight(bool isHighlighted)
		{
			if (baseOutlineObject != null)
				baseOutlineObject.enabled = isHighlighted;
			if (highlightObject != null)
				highlightObject.gameObject.SetActive(isHighlighted);
		}
	}
	public class ResourceContainerActor : AbstractCarryableObjectActor<SYSALIN.Ship.Object.ResourceContainer>
	{
		[System.Serializable]
		public class ResourceContainerPart
		{
			[UnityEngine.SerializeField]
			public int min;

			[UnityEngine.SerializeField]
			public int max;

			[UnityEngine.SerializeField]
			public UnityEngine.Renderer partRenderer;

			public UnityEngine.Transform hologramObject;
		}

		[UnityEngine.SerializeField]
		public SYSALIN.Client.Ship.Objects.ResourceContainerActor.ResourceContainerPart[] containerParts;
	}
	/// <summary>
	/// Unity refuses to add a second copy of this component to one GameObject.
	/// </summary>
	[UnityEngine.DisallowMultipleComponent]
	public abstract class AbstractObjectActor<T> : UnityEngine.MonoBehaviour where T : class, SYSALIN.Ship.IEnvironmentalObject
	{
		public readonly SYSALIN.Network.AutoUnsubscribeCollection listeners;

		/// <summary>
		/// The @ lets the field use the C# keyword object as its name, and OwningObject reads this
		/// same field.
		/// </summary>
		public T @object;

		/// <summary>
		/// The environmental object this actor shows.
		/// </summary>
		public T OwningObject => @object;

		/// <summary>
		/// Unity's lifecycle hooks, for actors to extend; the base actor does nothing in them.
		/// </summary>
		public virtual void Awake() { }

		public virtual void OnEnable() { }

		public virtual void Start() { }

		public virtual void OnDestroy() { }
	}
}
