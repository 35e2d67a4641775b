// Stand-in for DOTween (DG.Tweening), BW, EL and ArabicSupport, which src/ only names in `using` lines: one internal marker type per namespace makes each namespace exist.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace BW { internal static class NamespaceMarker { } }
namespace EL { internal static class NamespaceMarker { } }
namespace ArabicSupport { internal static class NamespaceMarker { } }
