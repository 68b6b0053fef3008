using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// The table of mutator definitions by their GUID, read where only a mutator's GUID is known
    /// (lists of active mutators, their tooltips).
    /// </summary>
    [CreateAssetMenu(fileName = "MutatorDataTable", menuName = "CG/Data Tables/MutatorDataTable")]
    public class MutatorDataTable : DataTable<MutatorDataTable>
    {
        /// <summary>
        /// One mutator definition and the GUID its mutators carry.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public GUIDUnion Guid;
            public MutatorData Data;
        }

        [SerializeField]
        public List<Entry> Mutators = new List<Entry>();

        /// <summary>
        /// The definition listed under the GUID; null when the table does not list it.
        /// </summary>
        public MutatorData GetMutatorByGUID(GUIDUnion guid)
        {
            foreach (var entry in Mutators)
            {
                if (entry != null && entry.Guid.Equals(guid))
                {
                    return entry.Data;
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the definition under the GUID, replacing what was listed there before.
        /// </summary>
        public void SetMutator(GUIDUnion guid, MutatorData data)
        {
            Mutators.RemoveAll(e => e != null && e.Guid.Equals(guid));
            Mutators.Add(new Entry { Guid = guid, Data = data });
        }
    }
}
