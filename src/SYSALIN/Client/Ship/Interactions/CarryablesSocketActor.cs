/*
 * Holds the inspector-wired parts of a point where carryables are inserted and retrieved: an
 * animator, a socket interactable, insert and retrieve events, three interaction prompts, and
 * runtime fields for the bound CarryablesSocket, highlight state and collider state.
 */
using SYSALIN.Ship.Hull;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class CarryablesSocketActor : MonoBehaviour
	{
		public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners = new();

		[SerializeField] public Animator animator;

		[SerializeField] public Transform overridePreviewPosition; // use this to overrule the preview object position

		[SerializeField] public SocketInteractable socketInteractable;

		[SerializeField] public UnityEvent onInserted = new();
		[SerializeField] public UnityEvent onRetrieved = new();
		[SerializeField] public UnityEvent onRetrievedByLocalPlayer = new();

		[SerializeField] public InteractionInfo defaultInteractionInfo;
		[SerializeField] public InteractionInfo insertInteractionInfo;
		[SerializeField] public InteractionInfo retrieveInteractionInfo;

		public bool _highlighted;

		/// <summary>
		/// Runtime link to the hull-side socket model, kept apart from the serialized scene
		/// references above.
		/// </summary>
		public CarryablesSocket _socket;
		public bool _socketColliderEnabled;
	}
}
