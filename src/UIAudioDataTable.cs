/*
 * Maps UI audio table types to UI audio tables through a serialized list of type and table pairs.
 */
using System;
using System.Collections.Generic;
using UI.Core.Audio;
using UnityEngine;

[CreateAssetMenu(fileName = "UIAudioDataTable", menuName = "CG/Data Tables/UI Audio Data Table")]
public class UIAudioDataTable : DataTable <UIAudioDataTable> {
	[SerializeField] public List <UIAudioDataTable.AudioTableRef> _tables;
	[Serializable]
	public class AudioTableRef {
		public AudioTableType Type;
		public UIAudioTable Table;
	}
}
