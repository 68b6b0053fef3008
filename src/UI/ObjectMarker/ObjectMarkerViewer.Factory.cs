/*
 * Creates the marker factory on first access and reuses it after that.
 */
namespace UI.ObjectMarker
{
    public partial class ObjectMarkerViewer
    {
        private ObjectMarkerFactory _objectMarkerFactory;

        public ObjectMarkerFactory ObjectMarkerFactory => _objectMarkerFactory ??= new ObjectMarkerFactory();
    }
}
