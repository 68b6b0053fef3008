/*
 * Gathers the s0 string of every entry in ScenarioManagerRuntime.rSceneData.i into a new list, in
 * enumeration order.
 */
using System;
using System.Collections.Generic;
using Sirenix.Serialization;
using Unity.Mathematics;
using UnityEngine;
using Random = System.Random;
using UnityEngine.SceneManagement;

public static class ScenarioDebug
{
    public static List<string> ParseShips()
    {
        var result = new List<string>();

        foreach (var s in ScenarioManagerRuntime.rSceneData.i)
        {
            result.Add(s.s0);
        }

        return result;
    }
}
