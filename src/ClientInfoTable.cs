/*
 * Holds client version strings in a table asset; PATH is FULL_PATH relative to the Resources
 * folder, without the ".asset" extension.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ClientInfoTable", menuName = "CG/Data Tables/ClientInfoTable")]
public class ClientInfoTable : DataTable <ClientInfoTable> {
	public const string PATH = "DataTables/ClientInfoTable";
	public const string FULL_PATH = "Assets/Resources/DataTables/ClientInfoTable.asset";
	public string VersionLong;
	public string VersionShort;
	public string DebugVersion;
}
