/*
 * Lets an object be updated from outside: RunUpdate does the work and ShouldExternallyUpdate says
 * whether to call it. The object also exposes an ID and an OrbitObject.
 */
using SYSALIN.Space;
using FMODUnity;
using SYSALIN.Ship.Modules;
using Cinemachine;
using ResourceAssets;
using UnityEngine.Jobs;

public partial interface IExternallyUpdateable
{
    public int ID { get; }
    public bool ShouldExternallyUpdate { get; }
    public OrbitObject OrbitObject { get; }
    public void RunUpdate();
}
