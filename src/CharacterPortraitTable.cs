/*
 * Stores a fallback portrait and a list of character portraits, in an asset that can be created
 * from the editor's create menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterPortraitTable", menuName = "CG/Data Tables/CharacterPortraitTable")]
public class CharacterPortraitTable : DataTable <CharacterPortraitTable> {
	[SerializeField]
	public CharacterPortrait defaultPortrait;
	[SerializeField]
	public List <CharacterPortrait> characterPortraits;
}
