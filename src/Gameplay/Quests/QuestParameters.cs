/*
 * Describes one quest choice as four GUID ints plus a seed, with value equality and a fixed
 * 20-byte binary form for Photon streams. SerializeQuestParameters and DeserializeQuestParameters
 * write and read the fields in the same order, GUID ints 0 to 3 then Seed. Both go through one
 * shared static scratch buffer guarded by a lock. LoadQuestAsset turns the GUID back into the
 * asset through DyLoader.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.Quests
{
    /// <summary>
    /// Class to contain the randomly chosen serialized parameters
    /// </summary>
    public class QuestParameters
    {
        // Required to easily spawn parameters from HubQuestManager for RPC for all other clients
        public const int SIZE_QUEST_PARAMS = sizeof(int) * 5;

        /// <summary>
        /// Shared by serialize and deserialize. Both lock it, so two threads never fill it at the
        /// same time.
        /// </summary>
        public static readonly byte[] MemQuestParams = new byte[SIZE_QUEST_PARAMS];


        public int[] QuestAssetGuid;
        public int Seed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Parameter for {QuestAssetGuid}";
        }

        /// <summary>
        /// Pull the asset from the game asset service
        /// </summary>
        /// <returns>The quest associated with the classifier</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuestAsset LoadQuestAsset()
        {
            // Wraps the stored array itself in an AssetGUID and asks DyLoader for the matching
            // QuestAsset.
            return PELRENIX.DothCore.Assets.DyLoader.instance.Get<QuestAsset>(new AssetGUID(){ guid = QuestAssetGuid });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(QuestParameters other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Seed is compared first. The GUID loop runs over this instance's array length and
            // reads the same indexes from other.
            if (Seed != other.Seed)
                return false;

            for (int i = 0; i < QuestAssetGuid.Length; i++)
            {
                if(QuestAssetGuid[i] != other.QuestAssetGuid[i])
                    return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Only an object of exactly the same runtime type can compare equal; a subclass
            // instance is unequal even when its fields match.
            return obj.GetType() == GetType() && Equals((QuestParameters)obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return this.QuestAssetGuid.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(QuestParameters left, QuestParameters right)
        {
            // Two nulls are equal; a single null is unequal.
            if (left is null)
            {
                return right is null;
            }

            if (right is null)
            {
                return false;
            }

            return left.QuestAssetGuid == right.QuestAssetGuid && left.Seed == right.Seed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(QuestParameters left, QuestParameters right)
        {
            return !(left == right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static short SerializeQuestParameters(StreamBuffer outStream, object customObject)
        {
            var q = (QuestParameters)customObject;
            // Each Protocol.Serialize call writes four bytes and advances off, so five ints fill
            // exactly SIZE_QUEST_PARAMS bytes (5 × 4 = 20).
            lock (MemQuestParams)
            {
                byte[] bytes = MemQuestParams;
                int off = 0;

                Protocol.Serialize(q.QuestAssetGuid[0], bytes, ref off);
                Protocol.Serialize(q.QuestAssetGuid[1], bytes, ref off);
                Protocol.Serialize(q.QuestAssetGuid[2], bytes, ref off);
                Protocol.Serialize(q.QuestAssetGuid[3], bytes, ref off);
                Protocol.Serialize(q.Seed, bytes, ref off);

                outStream.Write(MemQuestParams, 0, SIZE_QUEST_PARAMS);
                // Returns the number of bytes written to the stream.
                return SIZE_QUEST_PARAMS;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DeserializeQuestParameters(StreamBuffer inStream, short length)
        {
            var q = new QuestParameters();

            lock (MemQuestParams)
            {
                // Always reads SIZE_QUEST_PARAMS bytes, in the same field order that
                // SerializeQuestParameters writes.
                inStream.Read(MemQuestParams, 0, SIZE_QUEST_PARAMS);
                int off = 0;

                // A fresh four-int array per instance, so deserialized objects never share GUID
                // storage.
                q.QuestAssetGuid = new int[4];
                Protocol.Deserialize(out q.QuestAssetGuid[0], MemQuestParams, ref off);
                Protocol.Deserialize(out q.QuestAssetGuid[1], MemQuestParams, ref off);
                Protocol.Deserialize(out q.QuestAssetGuid[2], MemQuestParams, ref off);
                Protocol.Deserialize(out q.QuestAssetGuid[3], MemQuestParams, ref off);

                Protocol.Deserialize(out q.Seed, MemQuestParams, ref off);
            }

            return q;
        }
    }
}
