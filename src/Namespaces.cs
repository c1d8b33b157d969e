// Namespaces that the game's files name in using lines and that hold none of the types this program
// has; each holds one marker so the using lines compile.
namespace GameMessage { internal static class NamespaceMarker { } }
namespace GameMessage.Packet { internal static class NamespaceMarker { } }
namespace GameResource { internal static class NamespaceMarker { } }
namespace AssetInfo { internal static class NamespaceMarker { } }
namespace Cmd { internal static class NamespaceMarker { } }
namespace KoKoKingdom { internal static class NamespaceMarker { } }
namespace DataSecurity { internal static class NamespaceMarker { } }
namespace InAppPurchases { internal static class NamespaceMarker { } }
