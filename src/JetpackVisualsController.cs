/*
 * Colours a jetpack's renderers and builds its exhaust trail objects from a player's cosmetic
 * choices. LoadPlayerData stores the Photon player. When that player is not null, SetupPlayerData
 * reads the trail and primary-colour GUIDs from the player's custom properties, applies the colour
 * to every material and rebuilds the trails. SetAsPreview instead applies all three colours from a
 * jetpack definition and restarts the trails. Awake must run first, since it creates the trail
 * list and caches the renderers.
 */
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;

using SYSALIN.Network;

public partial class JetpackVisualsController : MonoBehaviour
{
	public static readonly int PrimaryColorShaderID = Shader.PropertyToID("_Color_JetpackPrimary");
	public static readonly int SecondaryColorShaderID = Shader.PropertyToID("_Color_JetpackSecondary");
	public static readonly int TertiaryColorShaderID = Shader.PropertyToID("_Color_JetpackTertiary");

	public Transform ReferencePivotPoint;

	// Used to offset the actual trails' points to the nuts and bolts of the thruster brackets.
	[SerializeField] public Transform[] trailPoints;

	public Player player;

	public Renderer[] renderers;
	public List<PlayerJetpackTrail> trails;
	public List<PlayerJetpackTrail> Trails => trails;
	
	public void Awake()
	{
		trails = new List<PlayerJetpackTrail>();
		// The renderers are cached once, so renderers added under this object later are not
		// recoloured.
		renderers = GetComponentsInChildren<Renderer>();
	}
	public void OnEnable()
	{
		var jc = GetComponentInParent<SYSALIN.Client.Ship.Modules.Jetpack.JetpackControlAbility>();
		// When no JetpackControlAbility is found in the parents, a new pivot object is created
		// under this transform on each enable.
		if (jc == null)
			PositionReferencePivotToParent();
	}

    public void SetAsPreview(PlayerJetpackDef jetpackInfo)
    {
		for(int i = 0; i < renderers.Length; i++)
		{
			var r = renderers[i];
			// Renderer.materials gives this renderer its own material instances, so the colours
			// don't alter shared material assets.
			foreach (var material in r.materials)
			{
				material.SetColor(PrimaryColorShaderID, jetpackInfo.baseColor);
				material.SetColor(SecondaryColorShaderID, jetpackInfo.accentSecondaryColor);
				material.SetColor(TertiaryColorShaderID, jetpackInfo.accentTertiaryColor);
			}
		}



		StopTrails();
		StartTrails();
	}

	public void PositionReferencePivotToParent()
    {
		ReferencePivotPoint = new GameObject("Reference Pivot Point").transform;
		ReferencePivotPoint.SetParent(transform, false);
		ReferencePivotPoint.localPosition = Vector3.zero;
		ReferencePivotPoint.localRotation = Quaternion.identity;
	}
    public void LoadPlayerData(Player p)
    {
        player = p;
        if(p != null)
		{
			SetupPlayerData();
		}
    }
	public void StopTrails()
	{
		for (int i = 0; i < trails.Count; i++)
			trails[i].Stop();
	}
	public void StartTrails()
    {
		for (int i = 0; i < trails.Count; i++)
			trails[i].Play();
	}
	public void SetupPlayerData()
	{
		// Both values are stored as decimals and cast to GUIDType to build each GUIDUnion. The
		// colour is applied before the trails.
		decimal trailGuid = player.GetCustomProperties<decimal>(PropertyNames.TRAIL_GUID);
		decimal primaryColor = player.GetCustomProperties<decimal>(PropertyNames.PLAYER_COLOR_SCHEME_PRIMARY);

		GUIDUnion trailGUIDunion = new((GUIDUnion.GUIDType)trailGuid);
		GUIDUnion colorGUIDPrimaryunion = new((GUIDUnion.GUIDType)primaryColor);

		SetColorScheme(colorGUIDPrimaryunion);

		SetTrail(trailGUIDunion);
	}

	public void SetTrail(GUIDUnion trailGuid)
    {
		var guid = trailGuid.ToGuid();
		var trail = SYSALIN.Client.Player.Cosmetic.JetpackCosmetic.TrailCosmetics[guid];

		SetupTrails(trail);
    }

	public void SetColorScheme(GUIDUnion colorGuid)
    {
		var guidPrimary = colorGuid.ToGuid();

		// Only the primary colour property is set here; the secondary and tertiary colours keep
		// their current values.
		PlayerColorKey primaryKey = SYSALIN.Client.Player.Cosmetic.JetpackCosmetic.ColorCosmetics[guidPrimary];

		for (int i = 0; i < renderers.Length; i++)
		{
			var r = renderers[i];
			foreach (var material in r.materials)
			{
				material.SetColor(PrimaryColorShaderID, primaryKey.color);
			}
		}
	}
    public void SetupTrails(PlayerJetpackTrailDef trailDef)
    {
		// Old trail objects are destroyed and the list is cleared, so repeated calls don't stack
		// trails. Unity removes the destroyed objects at the end of the frame.
		var parts = gameObject.GetComponentsInChildren<PlayerJetpackTrail>();
        foreach (var p in parts)
			Destroy(p.gameObject);
		
		trails ??= new();
		trails.Clear();

		var trailGO = new GameObject();
		var trail = trailGO.AddComponent<PlayerJetpackTrail>();
		trail.SetTrailData(trailDef);
		trailGO.transform.SetParent(transform, false);
		trailGO.transform.localScale = Vector3.one;
		trails.Add(trail);

        // Besides the trail on this transform, one trail is added per non-null trail point. For
        // example, three points with one null give three trails in total.
        for (var j = 0; j < trailPoints.Length; j++)
        {
			var jetPack = trailPoints[j];
			if (jetPack == null)
				continue;
			
			trailGO = new GameObject();
			trail = trailGO.AddComponent<PlayerJetpackTrail>();
			trail.SetTrailData(trailDef);
			trailGO.transform.SetParent(jetPack, false);
			trailGO.transform.localScale = Vector3.one;
			trails.Add(trail);
        }
    }
}
