using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum ConstructResult
	{
		/// <summary>
		/// Valid is first and is the only success value listed.
		/// </summary>
		Valid,
        SameStructure,
        InvalidPlacement,
		/// <summary>
		/// A failure value kept separate from the specific reasons below.
		/// </summary>
		SilentFailure,
		CannotRemoveExteriorWall,
		BlockedByWalls,
		BlockedByFacingDirectionWalls,
		ObstructedByObjects,
		BlockedByFullSockets,
		BlockedByInstalledModule,
		BlockedByActiveProbe,
		BlockedBySeatedPlayer,
		CannotRemoveDamagedStructure,
		BlockedByCannotDeconstruct,
		CannotBuildDuplicate,
		InvalidCellType,
		InvalidSocketType,
		/// <summary>
		/// Unity stores enum fields as ints, so append new results rather than insert them.
		/// </summary>
		InUse,
		/// <summary>
		/// No objection: the same value as Valid.
		/// </summary>
		None = Valid,
		CellModuleConstraint_NotMet = InUse + 1,
		CellModule_BuildLimitReached,
		CellModule_DuplicateFlag,
		CellModule_FullMultiSocket,
		CellModule_FullSocket,
		CellModule_Protected,
		GateTooCloseToAnotherGate,
		HullTooLarge,
		OnlyMyBodyTypeConstruct,
		OutsideSphere,
		SocketHasWall_InTheWay,
		SocketUnderNonFriendlyTerritory,
		TargetHullDoesNotAllowModule,
		OccupationStateMismatch,
		HullsNotReady,
		OccupationValidate,
		/// <summary>
		/// The construction succeeded and the ship still validates; the same as Valid.
		/// </summary>
		SuccessAndShipValidates = Valid
	}
}
