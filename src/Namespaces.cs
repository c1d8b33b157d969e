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
namespace ProtocolBuffer { internal static class NamespaceMarker { } }
namespace TownLord { internal static class NamespaceMarker { } }
namespace SimpleDebugCore { internal static class NamespaceMarker { } }
namespace ServerBenefit { internal static class NamespaceMarker { } }
namespace ClientCommon { internal static class NamespaceMarker { } }
namespace LoadingContents { internal static class NamespaceMarker { } }
namespace HiddenObjectGameCommon { internal static class NamespaceMarker { } }
namespace Soulgear.Stage { internal static class NamespaceMarker { } }
namespace MaskCollection { internal static class NamespaceMarker { } }
namespace GameToolbox.Diagnostic { internal static class NamespaceMarker { } }
namespace GameStateEvent { internal static class NamespaceMarker { } }
namespace FX { internal static class NamespaceMarker { } }
namespace EnumDefine { internal static class NamespaceMarker { } }
namespace Ea { internal static class NamespaceMarker { } }
namespace CreatureAction { internal static class NamespaceMarker { } }
namespace BattleTweak { internal static class NamespaceMarker { } }
namespace Game { internal static class NamespaceMarker { } }
namespace Common { internal static class NamespaceMarker { } }
