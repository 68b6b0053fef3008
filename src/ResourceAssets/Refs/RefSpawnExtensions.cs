using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Spawning the prefab a reference points at: through Photon so every client gets it, or as a
    /// local copy on this client only.
    /// </summary>
    public static class RefSpawnExtensions
    {
        /// <summary>
        /// A networked copy of the prefab at the given place; an orbit object on it is put into the
        /// given sector. Null while the reference points at nothing.
        /// </summary>
        public static GameObject SpawnPhotonObject(this GameObjectRef prefabRef, Vector3 position, Quaternion rotation, GameSessionSector sector)
        {
            if (prefabRef == null || prefabRef.IsNoneOrNull)
                return null;
            GameObject instance = PhotonNetwork.Instantiate(prefabRef.ResourcePath, position, rotation);
            if (instance != null && sector != null && instance.TryGetComponent(out OrbitObject orbitObject))
                orbitObject.SetSectorLocal(sector);
            return instance;
        }

        /// <summary>
        /// A copy of the referenced component's prefab at the given place, facing forward (the prefab's
        /// own rotation when forward is zero). Networked copies go through Photon; LocalNonNetworked
        /// ones stay on this client. The unspawnable flag is accepted for the callers' form; nothing
        /// here reads it. Null while the reference points at nothing.
        /// </summary>
        public static MonoBehaviour GetPVSpawn(this MonoBehaviourRef prefabRef, Vector3 position, Vector3 forward = default,
            bool unspawnable = false, Simulation.PVSpawnContentMode contentMode = Simulation.PVSpawnContentMode.Networked)
        {
            MonoBehaviour prefab = prefabRef?.Component;
            if (prefab == null)
                return null;
            Quaternion rotation = forward == Vector3.zero ? prefab.transform.rotation : Quaternion.LookRotation(forward);
            if (contentMode == Simulation.PVSpawnContentMode.LocalNonNetworked)
                return Object.Instantiate(prefab, position, rotation);
            GameObject instance = PhotonNetwork.Instantiate(prefabRef.ResourcePath, position, rotation);
            return instance == null ? null : instance.GetComponent(prefab.GetType()) as MonoBehaviour;
        }
    }
}
