namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// The texts and placement of a dialogue box, as handed to a popup notification.
    /// </summary>
    public class DialogueBoxTypes
    {
        public DialogueBoxTypes(string hdr, string body, string button1Text, int startingQuadrant, object filler)
        {
            Hdr = hdr;
            Body = body;
            Button1Text = button1Text;
            StartingQuadrant = startingQuadrant;
            Filler = filler;
        }

        public string Hdr { get; }
        public string Body { get; }
        public string Button1Text { get; }
        public int StartingQuadrant { get; }
        public object Filler { get; }
    }
}
