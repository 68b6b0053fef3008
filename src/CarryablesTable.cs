/*
 * Holds the materials for carryable objects: one for interaction holograms, one for highlights,
 * and one for hologram previews.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class CarryablesTable : DataTable <CarryablesTable> {
	/// <summary>
	/// Lets data saved under the old "hologramMaterial" name still load into this field.
	/// </summary>
	[FormerlySerializedAs("hologramMaterial")]
	[Header("Holograms")]
	[SerializeField] public Material interactHologramMaterial;
	[Header("Highlights")]
	[SerializeField] public Material hightlightMaterial;
	[Tooltip("Used for showing valid sockets positions for build-boxes and mods")]
	[SerializeField] public Material validHologramMaterial;
}
