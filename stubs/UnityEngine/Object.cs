// Stand-in for the Unity engine (UnityEngine): the object model. Plain: no native engine behind it.
namespace UnityEngine
{
}
