/*
 * Shows which shield directions a shield module covers and which one it currently faces by
 * toggling eight arrow objects. Start sets the facing arrows once and turns on a contribution
 * arrow for each entry in the module's CustomDirections. It then subscribes so that every later
 * OnShieldDirectionChanged redraws the facing arrows.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Shield;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Shield
{
	public class ShieldLocalContributionArrows : MonoBehaviour
	{
		[SerializeField]
		public ShieldModule module;
		[SerializeField]
		public GameObject frontShieldArrow;
		[SerializeField]
		public GameObject rightShieldArrow;
		[SerializeField]
		public GameObject rearShieldArrow;
		[SerializeField]
		public GameObject leftShieldArrow;
		[SerializeField]
		public GameObject frontFacingArrow;
		[SerializeField]
		public GameObject rightFacingArrow;
		[SerializeField]
		public GameObject rearFacingArrow;
		[SerializeField]
		public GameObject leftFacingArrow;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			ShieldDirectionChanged();

			// Contribution arrows are only turned on here, never off; directions other than the
			// four sides match no case and show nothing.
			for(var i = 0; i < module.CustomDirections.Count; i++)
			{
				var direction = module.CustomDirections[i];
				
				switch (direction)
				{
					case ShieldDirection.Front:
					
						frontShieldArrow.SetActive(true);
						break;
					
					case ShieldDirection.Right:
					
						rightShieldArrow.SetActive(true);
						break;
					
					case ShieldDirection.Rear:
					
						rearShieldArrow.SetActive(true);
						break;
					
					case ShieldDirection.Left:
					
						leftShieldArrow.SetActive(true);
						break;
				}
			}

			module.OnShieldDirectionChanged+= ShieldDirectionChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShieldDirectionChanged()
		{
			// All four facing arrows are hidden first, so at most one stays lit; a FacingDirection
			// outside the four cases leaves them all hidden.
			frontFacingArrow.SetActive(false);
			rightFacingArrow.SetActive(false);
			rearFacingArrow.SetActive(false);
			leftFacingArrow.SetActive(false);

			switch (module.FacingDirection)
			{
				case ShieldDirection.Front:
					
					frontFacingArrow.SetActive(true);
					break;
					
				case ShieldDirection.Right:
					
					rightFacingArrow.SetActive(true);
					break;
					
				case ShieldDirection.Rear:
					
					rearFacingArrow.SetActive(true);
					break;
					
				case ShieldDirection.Left:
					
					leftFacingArrow.SetActive(true);
					break;
			}
		}
		
	}
}
