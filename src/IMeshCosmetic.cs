/*
 * A cosmetic made of meshes and either one material or an array of them, with a flag that hides
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IMeshCosmetic
{
    public List<Mesh> Mesh { get; }
    public Material Material { get; }
    public Material[] Materials { get; }
    public bool HiddenItem { get; }
}
