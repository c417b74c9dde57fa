// Stand-ins for UnityEngine.UI and the tween library DG.Tweening, which the project imports but does
// not call. A namespace is seen from another assembly only through a type in it, hence the markers.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}
