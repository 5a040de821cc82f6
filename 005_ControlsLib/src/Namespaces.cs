// Namespaces that ControlsLib files name only in using lines (AnimateBase.cs, BcTransparent.cs,
// Animation.cs, Rect.cs); no type of theirs is used, so empty declarations are all they need.
namespace SymbolForm { }
namespace SymbolEngine.ActiveX { }
namespace SymbolEngine.Symbols { }
namespace SymbolFactoryDotNet.External { }
