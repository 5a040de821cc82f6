// Namespaces that 007 files name only in `using` lines (Cfg_Base.cs, Cfg_Cfg.cs, Cfg_Math.cs,
// Cfg_Instrument.cs); nothing is used from them, and an empty declaration is enough for a using.
namespace InputLib { }
namespace DBLib { }
namespace JLkTool { }
namespace JLib.Stream { }
namespace ControlsLib.Interfaces { }
