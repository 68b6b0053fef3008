/*
 * Nodes of a spawner decision tree. Each branch node tests one figure, such as difficulty, jump
 * index, spawner intensity, a unit count or a set of limiters, and hands evaluation to one of its
 * children until a leaf returns a unit entry or null. Initialize walks the tree's named nodes by
 * reflection, initializing children whose names match this node's public fields, and then lets the
 * node repair itself. A branch node with a missing child logs an exception and puts empty leaves
 * in place of its children.
 */
using System.Collections.Generic;

using UnityEngine;

using SYSALIN.Space;
using Code.Utilities.Attributes;
using System;
using System.Linq;
using System.Reflection;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios.Conditions;

namespace Gameplay.NPC.AI {
  [Serializable]
  public abstract class SpawnerDecisionNode : INode {
    /// <summary>
    /// Set by Initialize; a non-null Tree marks the node as initialized, and Initialize skips such
    /// a child.
    /// </summary>
    [NonSerialized]
    public SpawnerProfileTree Tree;

    public abstract NodeUnitEntry EvaluateNode();
    public abstract void RelayInitialization(SpawnerProfileTree tree);

    /// <summary>
    /// For each named node of the tree whose name matches a public field of this type that is still
    /// null, the node is cast to SpawnerDecisionNode and initialized. The child is not stored in
    /// that field.
    /// </summary>
    public void Initialize(SpawnerProfileTree tree) {
      Tree = tree;
      SpawnerDecisionNode child;
      string fieldName;
      Type thisType = GetType();
      var fields = thisType.GetFields(
        BindingFlags.Public | BindingFlags.Instance
      );

      foreach (KeyValuePair<string, INode> keyValuePairDecisionNode in tree.decisionNodes) {
        fieldName = keyValuePairDecisionNode.Key;
        if (
          fields.Any(fi => fi.Name == fieldName)
          && thisType.GetField(fieldName).GetValue(this) == null
        ) {
          child = (SpawnerDecisionNode) keyValuePairDecisionNode.Value;
          // Tree is set at the top of Initialize, before recursing, so a node reached again during
          // the walk is skipped.
          if (
            child != null
            && (SpawnerProfileTree)
               typeof(SpawnerDecisionNode).GetField("Tree").GetValue(child)
               == null
          ) {
            child.Initialize(tree);
          }
        }
      }
      // Runs once after all children are initialized, so the null-branch repair runs once.
      RelayInitialization(tree);
    }
  }

  /// <summary>
  /// Leaf node: evaluates to its unit entry, which may be null, and hands the tree down to that
  /// entry.
  /// </summary>
  [Serializable]
  public class SpawnerDecisionResolveUnitEntry : SpawnerDecisionNode {
    [SerializeReference]
    public NodeUnitEntry UnitEntry;

    public override NodeUnitEntry EvaluateNode() {
      return UnitEntry;
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (UnitEntry != null) {
        UnitEntry.Tree = tree;
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionUnitLimiters : SpawnerDecisionNode {

    /// <summary>
    /// Chooses how the limiter results are combined in Evaluate.
    /// </summary>
    public ConditionArithmetic.Mode ConditionArithmethicMode;

    [SerializeReference]
    public List<SpawnerUnitDecisionNodeCompatibleLimiter> Limiters;


    /// <summary>
    /// Followed when Evaluate returns true; LimiterInactiveNode is followed otherwise.
    /// </summary>
    [SerializeReference]
    public SpawnerDecisionNode LimiterActiveNode;
    [SerializeReference]
    public SpawnerDecisionNode LimiterInactiveNode;

    /// <summary>
    /// And mode starts true and returns false at the first failing limiter; Or mode starts false
    /// and returns true at the first passing one. Each limiter is asked at most once. An empty list
    /// gives true under And and false under Or, and any other mode gives false.
    /// </summary>
    public bool Evaluate() {
      bool conditionRet = this.ConditionArithmethicMode ==
      ConditionArithmetic.Mode.And;
      foreach (SpawnerUnitDecisionNodeCompatibleLimiter limiter in Limiters) {
        if (this.ConditionArithmethicMode == ConditionArithmetic.Mode.And &&
        limiter.HandleDecision() == false) {
          return false;
        } else if (this.ConditionArithmethicMode ==
          ConditionArithmetic.Mode.Or &&
        limiter.HandleDecision() == true) {
          return true;
        }
      }
      return conditionRet;
    }

    public override NodeUnitEntry EvaluateNode() {
      return Evaluate()
          ? LimiterActiveNode.EvaluateNode()
          : LimiterInactiveNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      // If either branch is missing, both are replaced with empty leaves, the set one included, so
      // the node then evaluates to null.
      if (LimiterActiveNode == null || LimiterInactiveNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        LimiterActiveNode = new
        SpawnerDecisionResolveUnitEntry();
        LimiterInactiveNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionDifficultyModifier : SpawnerDecisionNode {
    [SerializeReference]
    public SpawnerDecisionNode NormalNode;
    [SerializeReference]
    public SpawnerDecisionNode HardNode;
    [SerializeReference]
    public SpawnerDecisionNode InsaneNode;

    public override NodeUnitEntry EvaluateNode() {
      // NORMAL and HARD pick their own branch; every other difficulty falls to InsaneNode. A null
      // branch yields null.
      switch (GameplayManager.Instance.currentDifficulty) {
        case GameplayManager.Difficulty.NORMAL:
          return NormalNode?.EvaluateNode();
        case GameplayManager.Difficulty.HARD:
          return HardNode?.EvaluateNode();
        default:
          return InsaneNode?.EvaluateNode();
      }
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (
        NormalNode == null || HardNode == null || InsaneNode == null
      ) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        NormalNode = new
        SpawnerDecisionResolveUnitEntry();
        HardNode = new
        SpawnerDecisionResolveUnitEntry();
        InsaneNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionJumpIndex : SpawnerDecisionNode {
    public int JumpIndex;

    [SerializeReference]
    public SpawnerDecisionNode BelowNode;
    [SerializeReference]
    public SpawnerDecisionNode AtNode;
    [SerializeReference]
    public SpawnerDecisionNode AboveNode;

    public override NodeUnitEntry EvaluateNode() {
      // Compares the tree's active jump with JumpIndex: with JumpIndex 2, jump 1 goes Below, jump
      // 2 goes At and jump 3 goes Above.
      int current = Tree.ActiveJump;

      return current > JumpIndex ? AboveNode.EvaluateNode()
          : current < JumpIndex ? BelowNode.EvaluateNode()
          : AtNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (BelowNode == null || AboveNode == null || AtNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        BelowNode = new SpawnerDecisionResolveUnitEntry();
        AtNode = new SpawnerDecisionResolveUnitEntry();
        AboveNode = new SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionTargetIntensity : SpawnerDecisionNode {
    public int TargetIntensity;

    [SerializeReference]
    public SpawnerDecisionNode LessOrEqualNode;
    [SerializeReference]
    public SpawnerDecisionNode AboveNode;

    public override NodeUnitEntry EvaluateNode() {
      // The threshold is inclusive: threshold 5 sends a target intensity of 5 to LessOrEqualNode
      // and 6 to AboveNode.
      float current = Tree.Spawner.TargetIntensity;

      return current <= TargetIntensity
          ? LessOrEqualNode.EvaluateNode()
          : AboveNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (LessOrEqualNode == null || AboveNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        LessOrEqualNode = new
        SpawnerDecisionResolveUnitEntry();
        AboveNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionCurrentIntensity : SpawnerDecisionNode {
    public int CurrentIntensity;

    [SerializeReference]
    public SpawnerDecisionNode LessOrEqualNode;
    [SerializeReference]
    public SpawnerDecisionNode AboveNode;

    public override NodeUnitEntry EvaluateNode() {
      // Current intensity is a float: threshold 4 sends 4.0 to LessOrEqualNode and 4.5 to
      // AboveNode.
      float current = Tree.Spawner.CurrentIntensity;

      return current <= CurrentIntensity
          ? LessOrEqualNode.EvaluateNode()
          : AboveNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (LessOrEqualNode == null || AboveNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        LessOrEqualNode = new
        SpawnerDecisionResolveUnitEntry();
        AboveNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionPlayerCount : SpawnerDecisionNode {
    public int TargetPlayerCount;

    [SerializeReference]
    public SpawnerDecisionNode LessOrEqualNode;
    [SerializeReference]
    public SpawnerDecisionNode AboveNode;

    public override NodeUnitEntry EvaluateNode() {
      int currentPlayerCount = 0;

      ApplicationDebugger.AssertNotNull(
          LessOrEqualNode, nameof(LessOrEqualNode)
      );
      ApplicationDebugger.AssertNotNull(
          AboveNode, nameof(AboveNode)
      );

      return currentPlayerCount <= TargetPlayerCount
          ? LessOrEqualNode.EvaluateNode()
          : AboveNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (LessOrEqualNode == null || AboveNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        LessOrEqualNode = new
        SpawnerDecisionResolveUnitEntry();
        AboveNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionUnitCount : SpawnerDecisionNode {
    [BoolToggleButtons("Sample All Active Units", "Active Sector Only")]
    public bool SampleAllActive;

    public int UnitCount;

    public CsObjectReference UnitType;

    [SerializeReference]
    public SpawnerDecisionNode LessOrEqualNode;
    [SerializeReference]
    public SpawnerDecisionNode AboveNode;

    public override NodeUnitEntry EvaluateNode() {
      int count = 0;

      // Counts the main objects of the spawner's target sector whose archetype reference equals
      // UnitType. With UnitCount 3, three matches go to LessOrEqualNode and four go to AboveNode.
      foreach (OrbitObject obj in Tree.Spawner.targetSector.GetMainObjects()) {
        if (obj.ArchetypeCSRef() == UnitType) {
          count++;
        }
      }

      return count <= UnitCount
          ? LessOrEqualNode.EvaluateNode()
          : AboveNode.EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      if (LessOrEqualNode == null || AboveNode == null) {
        ApplicationDebugger.LogException(
          new Exception(
            $"{this} in tree {tree} is invalid, one of the nodes is null"
          )
        );
        LessOrEqualNode = new
        SpawnerDecisionResolveUnitEntry();
        AboveNode = new
        SpawnerDecisionResolveUnitEntry();
      }
    }
  }

  [Serializable]
  public class SpawnerDecisionRandom : SpawnerDecisionNode {
    [SerializeReference]
    public List<SpawnerDecisionNode> NodesToPickFrom;

    public override NodeUnitEntry EvaluateNode() {
      // Integer Random.Range excludes its upper bound, so each node has an equal chance; the list
      // must not be empty.
      int randomIdx = UnityEngine.Random.Range(0, NodesToPickFrom.Count);

      return NodesToPickFrom[randomIdx].EvaluateNode();
    }

    public override void RelayInitialization(SpawnerProfileTree tree) {
      // Only null entries are replaced, each with its own empty leaf, and the other nodes stay.
      for (int i = 0; i < NodesToPickFrom.Count; i++) {
        if (NodesToPickFrom[i] == null) {
          ApplicationDebugger.LogException(
            new Exception(
            $"{this} in tree {tree} is invalid, up to one of the nodes is null"
            )
          );
          NodesToPickFrom[i] = new
          SpawnerDecisionResolveUnitEntry();
        }
      }
    }
  }
}
