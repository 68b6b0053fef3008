using System;
using System.Collections.Generic;
using System.Net.Mime;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Profiling;
using Logger = SYSALIN.Debug;
using Object = UnityEngine.Object;

[CreateAssetMenu(fileName = "DataRef", menuName = "CG/Data Tables/DataRef", order = -50)]
[Serializable]
public class DataRef : ScriptableObject
{
    [SerializeField] [DataTableRef] public List<ScriptableObjectRef> tables = new();

    [SerializeField]
    public List<TableTypeLookup> tableTypeCache = new(); // <type, resourceFolder path + type-name>

    public Dictionary<Type, DataTable> tableMap = new();

    public const string PREFAB_PATH = "Assets/Resources/DataTables/DataRef.asset";

    public static DataRef instance;

    public static DataRef I
    {
        get
        {
            if (!instance)
            {
                Runtime.Tracker.dataRefRequests++;

                instance = DataRef.Instance;
            }

            return instance;
        }
    }

    public static DataRef Instance
    {
        get
        {
#if POPULATION_LOAD
            Logger.AtWarning(null, "Load Detected: Loading Manually DataRef, AntiPattern: fix");
#endif

            return Resources.Load<DataRef>("DataTables/DataRef");
        }
    }

    public static T GetTable<T>() where T : DataTable<T>
    {
        return I.tableMap[typeof(T)] as T;
    }

    public void StartPreloadingTables()
    {
        // Preloading Detection
        var stackTrace = StackTraceUtility.ExtractStackTrace();

        if (!stackTrace.Contains("CheckPulse"))
        {
            Logger.AtWarning(null, "DataRef force preloaded without pulse check, AntiPattern: fix");
        }

        foreach (Type type in tableMap.Keys)
        {
            Profiler.BeginSample($"DataRef.StartPreloadingTables: {type.Name}");
            tableMap[type].LoadAssetAsync();
            Profiler.EndSample();
        }
    }

    [System.Serializable]
    public struct TableTypeLookup
    {
        public string Type;
        public string Path;
    }
}
