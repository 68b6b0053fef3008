using System.Collections.Generic;
using SYSALIN.Space.Projectiles;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// One shot to fire: who fires, the projectile, where from and which way, the target and
    /// the network ids and times that tie it together across clients. Commands are pooled.
    /// </summary>
    public class ShootCommand
    {
        public static readonly Stack<ShootCommand> Pool = new Stack<ShootCommand>();

        /// <summary>
        /// The orbit logic of the shooter.
        /// </summary>
        public object Shooter;
        public Vector3 FireDirection;
        public Vector3 SpawnPosition;
        public SyncedProjectile ProjectilePrefab;
        public int SyncId;
        public int TargetId;
        public int TimeStamp;
        public ShotConfig ShotConfig;
        public bool LocalFiredProjectile = true;
        public double PmiTimeStamp;

        /// <summary>
        /// A clean command for the shooter, from the pool when one is free.
        /// </summary>
        public static ShootCommand Obtain(object shooter)
        {
            var command = Pool.Count > 0 ? Pool.Pop() : new ShootCommand();
            command.Shooter = shooter;
            return command;
        }

        /// <summary>
        /// Clears the command and gives it back to the pool.
        /// </summary>
        public void Release()
        {
            Shooter = null;
            FireDirection = default;
            SpawnPosition = default;
            ProjectilePrefab = null;
            SyncId = 0;
            TargetId = 0;
            TimeStamp = 0;
            ShotConfig = null;
            LocalFiredProjectile = true;
            PmiTimeStamp = 0;
            Pool.Push(this);
        }
    }
}
