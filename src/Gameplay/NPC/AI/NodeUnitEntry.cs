/*
 * Unit entry that serves as a leaf of a spawner decision tree; it keeps a link to its tree and
 * reports no child connections.
 */
using System.Collections.Generic;

using ResourceAssets;
using UnityEngine;

using SYSALIN.Space;
using System;
using SYSALIN.Client.Utils;
using Gameplay.Tags;

namespace Gameplay.NPC.AI {
  [Serializable]
  public class NodeUnitEntry : UnitEntry, INode {
    [HideInInspector]
    public SpawnerProfileTree Tree;

    public List<KeyValuePair<string, INode>> GetChildConnections() {

      return null;
    }
  }
}
