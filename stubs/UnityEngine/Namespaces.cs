// Stand-in for Unity namespaces that src/ names in a `using` but takes nothing from (Unity IAP, networking, audio
// mixing, timeline, render pipelines, the UI Extensions package). A namespace exists only with a type in it, so
// each holds one internal marker.
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
namespace UnityEngine.Purchasing.Security { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Audio { internal static class NamespaceMarker { } }
namespace UnityEngine.Timeline { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering { internal static class NamespaceMarker { } }
namespace UnityEngine.UI.Extensions { internal static class NamespaceMarker { } }
