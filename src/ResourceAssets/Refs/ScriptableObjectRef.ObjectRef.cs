namespace ResourceAssets
{
    public partial class ScriptableObjectRef
    {
        /// <summary>
        /// This reference, for the callers that look spawners and other objects up by it.
        /// </summary>
        public ScriptableObjectRef ObjectRef => this;
    }
}
