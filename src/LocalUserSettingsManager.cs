/*
 * Lazily created singleton that reads and writes UserData objects as JSON files, one per type,
 * under the persistent data path's LocalUserData folder. A per-type cache means each type is read
 * from disk at most once unless LoadData is called directly. StoreData updates the cache and
 * writes the file. A missing file yields a new default instance that is cached but not written
 * until StoreData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class LocalUserSettingsManager
{
    public static LocalUserSettingsManager instance;

    public static LocalUserSettingsManager Instance
    {
        get
        {
            if (instance == null)
                instance = new LocalUserSettingsManager();

            return instance;
        }
    }

    public Dictionary<Type, UserData> userDataCache = new();

    /// <summary>
    /// Creates the folder on every access if it is missing, so callers never need to create it
    /// themselves.
    /// </summary>
    public string UserSettingsFolder
    {
        get
        {
            string folderPath = $"{Application.persistentDataPath}/LocalUserData/";

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            return folderPath;
        }
    }

    /// <summary>
    /// File name is the type's short name, for example LocalPlayerSetup.json.
    /// </summary>
    public string GetFilePath<T>() where T : UserData
    {
        return UserSettingsFolder + $"{typeof(T).Name}.json";
    }

    public void StoreData<T>(T data) where T : UserData
    {
        userDataCache[typeof(T)] = data;
        string jsonStr = JsonConvert.SerializeObject(data);
        File.WriteAllText(GetFilePath<T>(), jsonStr);
    }

    public T GetData<T>() where T : UserData
    {
        if (userDataCache.ContainsKey(typeof(T)))
            return userDataCache[typeof(T)] as T;

        return LoadData<T>();
    }

    /// <summary>
    /// Always replaces the cache entry. Without a file, the type needs a public parameterless
    /// constructor for Activator.CreateInstance.
    /// </summary>
    public T LoadData<T>() where T : UserData
    {
        if (File.Exists(GetFilePath<T>()))
        {
            string jsonStr = File.ReadAllText(GetFilePath<T>());
            T data = JsonConvert.DeserializeObject<T>(jsonStr);
            userDataCache[typeof(T)] = data;
            return data;
        }

        T dataInstance = Activator.CreateInstance<T>();
        userDataCache[typeof(T)] = dataInstance;
        return dataInstance;
    }
}
