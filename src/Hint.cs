/*
 * Data asset for one hint, read by HintsController: its trigger condition, optional context info,
 * show duration and lifetime and session limits. ContainerGuid exposes assetGuid.
 */
using UnityEngine;
using SYSALIN.Game.Scenarios.Conditions;
using Client.Player.Interactions;
using ResourceAssets;

[CreateAssetMenu(fileName = "Hint", menuName = "ScriptableObjects/Hint")]
public class Hint : ScriptableObject,ISelfReferencingResourceAsset
{
    [SerializeField]
    public GUIDUnion assetGuid;
    public GUIDUnion ContainerGuid {
        get {
            return assetGuid;
        }
        set
        {
            assetGuid = value;
        }
    }
	[SerializeReference] public AbstractScenarioClassifierCondition TriggerCondition;
	public ContextInfo ContextInfo;
	public float ShowDuration;
	public bool ShowOnceInLifetime;
	public int MaxNumberShowsPerPlaysession;
	public HintsController _controller;
	/// <summary>
	/// Not saved with the asset; raised on each show.
	/// </summary>
	[System.NonSerialized]public int TimesSeenThisPlaysession;
}
