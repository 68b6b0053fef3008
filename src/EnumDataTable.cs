/*
 * Generic data table keyed by an enum value, where each serialized entry pairs one key with its
 * data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnumDataTable<KeyEnum, Table, DataType> : DataTable <Table>, ISerializationCallbackReceiver where KeyEnum : System.Enum where Table : DataTable <Table> {
	/// <summary>
	/// Unity does not serialize dictionaries, so only the items list is stored in the asset.
	/// </summary>
	public Dictionary <KeyEnum, DataType> lookupTable;
	public List <EnumDataTableEntry <KeyEnum, DataType>> items;
    public void OnBeforeSerialize() { }
    public void OnAfterDeserialize() { }
}
[Serializable]
public class EnumDataTableEntry <K, T> where K : System.Enum {
	public K key;
	[SerializeField]
	public T data;
}
