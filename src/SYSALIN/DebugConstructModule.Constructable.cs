/*
 * Constructor of the nested Constructable<TDef> entry. It stores the display name, GUID, locked
 * flag and Action<GUIDUnion> callback as given, without checking any of them.
 */
using System;
using ResourceAssets;

namespace SYSALIN
{
    public partial class DebugConstructModule
    {
        public partial class Constructable<TDef>
        {
            public Constructable(string name, GUIDUnion guid, bool isLocked, Action<GUIDUnion> onConstruct)
            {
                this.name = name;
                this.guid = guid;
                _isLocked = isLocked;
                _onConstruct = onConstruct;
            }
        }
    }
}
