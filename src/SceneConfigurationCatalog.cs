using System;
using System.Collections.Generic;

/// <summary>
/// The game's scenes in build order, each by its asset path; a scene's index here is its build
/// index.
/// </summary>
[Serializable]
public class SceneConfigurationCatalog
{
    public SceneConfigurationList SceneConfigurations = new SceneConfigurationList();
}

/// <summary>
/// One scene of the catalog.
/// </summary>
[Serializable]
public class SceneConfiguration
{
    public string ScenePath;
}

[Serializable]
public class SceneConfigurationList : List<SceneConfiguration>
{
    /// <summary>
    /// The index of the scene with that asset path; -1 when the catalog does not list it.
    /// </summary>
    public int FindConfigurationIndex(string scenePath)
    {
        return FindIndex(configuration => configuration != null && configuration.ScenePath == scenePath);
    }
}
