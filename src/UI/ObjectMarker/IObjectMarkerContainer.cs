/*
 * Something that holds and exposes the data of one marker.
 */
namespace UI.ObjectMarker
{
    public interface IObjectMarkerContainer
    {
        public ObjectMarkerData Data { get; set; }
    }
}
