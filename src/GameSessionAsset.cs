/*
 * Describes one spawnable prefab with a saved position and rotation, plus free-form extra data
 * kept as a compact JSON string. It converts to and from a JObject and can be instantiated
 * locally, as a networked object, or as a Photon room object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

[Serializable]
[JsonObject(MemberSerialization.OptIn)]
public partial class GameSessionAsset
{
	[JsonProperty]
	public GameObjectRef AssetDescription;
	public Vector3 Position;
	public Quaternion Rotation;

	[SerializeField]
	public string serializedExtraData;

	/// <summary>
	/// Parses the string again on every get, so changes to the returned JObject are lost unless it
	/// is assigned back; null or empty text gives null, and assigning null clears the string.
	/// </summary>
	public JObject ExtraData
	{
		get
		{
			if (string.IsNullOrEmpty(serializedExtraData))
				return null;
			return JObject.Parse(serializedExtraData);
		}
		set
		{
			serializedExtraData = value?.ToString(Formatting.None);
		}
	}

	public JObject AsJObject()
	{
		JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
		{
			Formatting = Formatting.None,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore
		};
		jsonSettings.Converters.Add(new GUIDUnionConverterMinified());

		return JObject.FromObject(this, JsonSerializer.Create(jsonSettings));
	}

	public static GameSessionAsset FromJObject(JObject jObj)
	{
		var jsonSettings = new JsonSerializerSettings()
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Converters = { new GUIDUnionConverterMinified() },
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		return jObj.ToObject<GameSessionAsset>(JsonSerializer.Create(jsonSettings));
	}

	public GameObject InstantiateLocal(Vector3? position = null, Quaternion? rotation = null)
	{
		// Arguments left null fall back to the saved Position and Rotation, as in both networked
		// variants.
		return Track(UnityEngine.Object.Instantiate(AssetDescription.GetResourceAsset<GameObject>(), position ?? Position, rotation ?? Rotation));
	}

	public GameObject InstantiateNetworked(Vector3? position = null, Quaternion? rotation = null)
	{
		return PhotonNetwork.Instantiate(AssetDescription.ResourcePath, position ?? Position, rotation ?? Rotation);
	}

	public GameObject InstantiateNetworkedRoom(Vector3? position = null, Quaternion? rotation = null)
	{
		// Creates a Photon room object, which belongs to the room rather than to the calling
		// player.
		return PhotonNetwork.InstantiateRoomObject(AssetDescription.ResourcePath, position ?? Position, rotation ?? Rotation);
	}
}
