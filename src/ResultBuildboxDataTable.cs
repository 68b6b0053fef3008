using UnityEngine;

/// <summary>
/// The table of build boxes and the carryables they give.
/// </summary>
[CreateAssetMenu(fileName = "ResultBuildboxDataTable", menuName = "CG/Data Tables/ResultBuildboxDataTable")]
public class ResultBuildboxDataTable : DataTable<ResultBuildboxDataTable>
{
    public ResultBuildboxDataDef[] Buildboxes = new ResultBuildboxDataDef[0];
}
