/*
 * Editor asset for one mission: its icon, localized text, mission-list visibility flag and a list
 * of MissionBehaviour subclasses stored by reference through SerializeReference.
 */
using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Space;
using SYSALIN.Game.Missions;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Quests/Mission Data", order = 51)]
public partial class MissionData : ScriptableObject
{
    public Sprite MissionIcon;

	[SerializeField]
	public DefaultableLocalizedString missionTextDefaultable;
	
	public bool HideFromMissionList;
	
	[SerializeReference]
	public List<MissionBehaviour> MissionBehaviours;
	public DefaultableLocalizedString MissionText => missionTextDefaultable;	
}
