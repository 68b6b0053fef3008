using System;
using UnityEngine.Localization.Metadata;

/// <summary>
/// Marks a string table entry to be drawn in an emphasized font where the locale has one.
/// </summary>
[Serializable]
public class TextEmphasisMetadata : IMetadata
{
    public string EmphasizedFontName;
}
