using ExitGames.Client.Photon;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// The table a resource container sends: its amount under the key "amount".
    /// </summary>
    public class ResourceSerializedData : Hashtable
    {
        public void Add(float amount)
        {
            this["amount"] = amount;
        }
    }
}
