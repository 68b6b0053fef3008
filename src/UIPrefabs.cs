/*
 * Holds a list of UI prefabs as a Resources asset and starts loading it asynchronously.
 */
using System.Collections.Generic;
using UI;
using SYSALIN.Game;
using PlayFab;
using PlayFab.ClientModels;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using ReportSubmitIssueRequest = PlayFab.ClientModels.ReportSubmitIssueRequest;

[CreateAssetMenu(fileName = "UIPrefabs", menuName = "ScriptableObjects/UI/UIPrefabs")]
public class UIPrefabs : ScriptableObject
{
    /// <summary>
    /// Path inside a Resources folder, used by BeginPreloading.
    /// </summary>
    public const string PATH = "ScriptableObjects/UI/UIPrefabs";

    [SerializeField] public List<GameObject> _uiPrefabs;

    public static AsyncOperation BeginPreloading()
    {
        // Returns the load request; the asset is read from it once the load completes.
        return Resources.LoadAsync<UIPrefabs>(PATH);
    }
}
