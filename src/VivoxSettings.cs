/*
 * Asset, made from the Create Asset menu, holding the voice chat server, domain, issuer and token
 * key strings with default values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "VivoxSettings", menuName = "CG/Cloud/VivoxSettings")]
public partial class VivoxSettings : ScriptableObject
{
    public string Server = "https://your-server.www.vivox.com/api2";
    public string Domain = "your-domain.vivox.com";
    public string Issuer = "YOUR_VIVOX_ISSUER";
    public string TokenKey = "YOUR_VIVOX_TOKEN_KEY";
}
