namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// A popup notification: header, body, the text of its button, the screen quadrant it opens in
    /// and the object that asked for it.
    /// </summary>
    public class Notification
    {
        public Notification(string header, string body, string button1Text, int startingQuadrant, object filler)
        {
            Header = header;
            Body = body;
            Button1Text = button1Text;
            StartingQuadrant = startingQuadrant;
            Filler = filler;
        }

        public string Header { get; }
        public string Body { get; }
        public string Button1Text { get; }
        public int StartingQuadrant { get; }
        public object Filler { get; }
    }
}
