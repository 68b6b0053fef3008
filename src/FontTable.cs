/*
 * Table asset that names the main TextMesh Pro font and holds its default and overlay materials.
 */
using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "FontTable", menuName = "CG/Data Tables/Font Table")]
public class FontTable : DataTable <FontTable> {
	[SerializeField]
	public TMP_FontAsset mainFont;
	[SerializeField]
	public Material mainFontDefaultMaterial;
	[SerializeField]
	public Material mainFontOverlayMaterial;
}
