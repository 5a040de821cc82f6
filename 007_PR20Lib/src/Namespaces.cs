// Namespaces that 007 files name only in `using` lines (Cfg_Base.cs, Cfg_Cfg.cs, Cfg_Math.cs,
// Cfg_Instrument.cs); nothing is used from them, but a namespace exists only with a type in it.
namespace InputLib { internal static class NamespaceMarker { } }
namespace DBLib { internal static class NamespaceMarker { } }
namespace JLkTool { internal static class NamespaceMarker { } }
namespace JLib.Stream { internal static class NamespaceMarker { } }
namespace ControlsLib.Interfaces { internal static class NamespaceMarker { } }
