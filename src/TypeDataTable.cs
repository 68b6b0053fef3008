/*
 * Generic data table keyed by runtime type: each serialized entry stores a type name and its data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TypeDataTable<BaseType, Table, DataType> : DataTable <Table>, ISerializationCallbackReceiver where BaseType : class where Table : DataTable <Table> {
	public Dictionary <Type, DataType> lookupTable;
	public List <TypeDataTableEntry <DataType>> items;
    public void OnBeforeSerialize() { }
    public void OnAfterDeserialize() { }
}
[Serializable]
public class TypeDataTableEntry <TDataType> {
	[SerializeField]
	public string typeName;
	/// <summary>
	/// Unity cannot serialize a Type, so only typeName is saved and this field starts as null.
	/// </summary>
	[NonSerialized] public Type type = null;
	[SerializeField]
	public TDataType data;
}
