/*
 * Plain data for one signature contribution: an amount added to the movement signature, the
 * seconds left before expiry (or null for none), and a display text that starts empty.
 */
namespace SYSALIN.Ship.Scanning
{
    public partial class SignatureModifier
    {
        public float _amount;
        public float? _timeToLive;
        public string _displayDescription = "";

        public float Amount
        {
            get => _amount;
            set => _amount = value;
        }
        public float? TimeToLive
        {
            get => _timeToLive;
            set => _timeToLive = value;
        }
        public string DisplayDescription
        {
            get => _displayDescription;
            set => _displayDescription = value;
        }
    }
}
