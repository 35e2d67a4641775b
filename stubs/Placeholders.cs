// Stand-in for DOTween (DG.Tweening), BW, EL and ArabicSupport, only named in `using` lines: a marker type makes each namespace exist.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace BW { internal static class NamespaceMarker { } }
namespace EL { internal static class NamespaceMarker { } }
namespace ArabicSupport { internal static class NamespaceMarker { } }
