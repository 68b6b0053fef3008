/*
 * Lists default level scalers, each pairing a stat type stored as an int with a scaler object.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelScalingDefaultScalerTable", menuName = "CG/Data Tables/LevelScalingDefaultScalerTable")]
public class LevelScalingDefaultScalerTable : DataTable <LevelScalingDefaultScalerTable> {
	public List <LevelScalingDefaultScalerTable.DefaultScaler> DefaultScalers;
	[System.Serializable]
	public class DefaultScaler {
		[StatTypeField]
		public int Type;
		/// <summary>
		/// SerializeReference stores the concrete CustomLevelScaler subclass, so each entry keeps
		/// its own scaler type.
		/// </summary>
		[SerializeReference]
		public CustomLevelScaler Scaler;
	}
}
