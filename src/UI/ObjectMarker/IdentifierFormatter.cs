namespace UI.ObjectMarker
{
    /// <summary>
    /// Names of marked things as asset names use them: an engine object's name without the
    /// "(Clone)" suffix, anything else by its text.
    /// </summary>
    public static class IdentifierFormatter
    {
        public static string GetName(object target)
        {
            if (target is UnityEngine.Object engineObject)
                return engineObject == null ? string.Empty : engineObject.name.Replace("(Clone)", string.Empty).Trim();

            return target == null ? string.Empty : target.ToString();
        }
    }
}
