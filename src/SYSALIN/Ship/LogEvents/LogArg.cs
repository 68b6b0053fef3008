namespace SYSALIN.Ship.LogEvents
{
    public class LogArg
    {
        /// <summary>
        /// Both fields are readonly with initialisers and the class has no constructor, so every
        /// instance reads "N/A".
        /// </summary>
        public readonly string key = "N/A";
        public readonly string value = "N/A";

        /// <summary>
        /// Key of the argument.
        /// </summary>
        public string Key => key;

        /// <summary>
        /// Value of the argument.
        /// </summary>
        public string Value => value;
    }
}
