using Gameplay.Utilities;
using Sirenix.OdinInspector;
using System;
using UnityEngine;

[Serializable]
public partial class TargetFindingSphere : TargetFindingMethod
{
}
