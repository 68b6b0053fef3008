/*
 * Mirrors a Defect's Demolished and Repaired events onto two Animator bools and onto whether a set
 * of GameObjects is shown. Awake puts it in the repaired look first, then it follows the events.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Defects
{
	public class DefectAnimationController : MonoBehaviour
	{
		/// <summary>
		/// The hashes are computed once from the parameter names, so SetBool avoids a string lookup
		/// on each call.
		/// </summary>
		public static readonly int IsDemolished = Animator.StringToHash(DefectAnimationController.DEMOLISH_ID);
		public static readonly int IsFixed = Animator.StringToHash(DefectAnimationController.FIXED_ID);

		public const string DEMOLISH_ID = "isDemolished";
		public const string FIXED_ID = "isFixed";

		[SerializeField] public Defect defect;
		[SerializeField] public GameObject[] objectsToToggle;

		public Animator _animator;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// In the editor, Reset fills an unassigned defect from the nearest parent Defect.
			this.defect ??= this.GetComponentInParent<Defect>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			this._animator = this.GetComponent<Animator>();

			this._animator.SetBool(DefectAnimationController.IsFixed, false);
			// The repaired look is set before subscribing, so the object starts out looking fixed.
			this.Repaired();

			this.defect.Demolished.AddListener(this.Demolished);
			this.defect.Repaired.AddListener(this.Repaired);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Demolished()
		{
			this._animator.SetBool(DefectAnimationController.IsDemolished, true);

			this._animator.SetBool(DefectAnimationController.IsFixed, false);

			// Demolished hides every toggle object; Repaired shows them again.
			foreach (var toToggle in this.objectsToToggle)
			{
				toToggle.SetActive(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Repaired()
		{
			this._animator.SetBool(DefectAnimationController.IsDemolished, false);

			this._animator.SetBool(DefectAnimationController.IsFixed, true);

			foreach (var toToggle in this.objectsToToggle)
			{
				toToggle.SetActive(true);
			}
		}
	}
}
