/*
 * Plain ScriptableObject that holds sprites, with a Resources path constant and a static instance
 * field.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpriteTable", menuName = "CG/Data Tables/Sprite Table")]
public class SpriteTable : ScriptableObject {
	public const string FilePath = "DataTables/SpriteTable";
	public static SpriteTable _instance;
	public Sprite[] sprites;
}
