using UnityEngine;
using Photon.Pun;
using ResourceAssets;
using Random = System.Random;

public class SpawnAndDestroy : MonoBehaviour
{
    /// <summary>
    /// Spawning stops and the component removes itself once Count reaches 999.
    /// </summary>
    public int Count;
    public GameObjectRef Prefab;
    public PhotonView instance;
    public int Interval;
    public int offset;

    // Start is called before the first frame update
    public void Start()
    {
        offset = new Random().Next(0, 500);
    }

    // Update is called once per frame
    public void Update()
    {
        // With Interval and Count both 0, the prefab is spawned once, an RPC validator is set up,
        // and the component is removed.
        if (Interval == 0 && Count == 0)
        {
            var instance = PhotonNetwork.Instantiate(Prefab.AsSimpleString(), transform.position, transform.rotation);

            SYSALIN.CGExtensions.PhotonUtils.InitRpcValidator(instance, false);
            Destroy(this);
        }
        else if (Count < 999)
        {
            // With Interval 1000 and offset 30, it spawns while the network time in ms plus 30,
            // modulo 1000, is under 100.
            if ((PhotonNetwork.Time * 1000 + offset) % Interval < 100)
            {
                // A fresh offset is rolled after each spawn.
                offset = new Random().Next(0, 500);
                PhotonNetwork.Instantiate(Prefab.AsSimpleString(), transform.position, transform.rotation);
                Count++;
            }
        }
        else
        {
            Destroy(this);
        }
    }
}
