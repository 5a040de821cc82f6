// Namespaces that 001 files name only in `using` lines (MainForm.cs, MainForm.PageDisplay.cs, TAlmHead.cs);
// nothing is used from them. They hold no type, so they stay inside this compilation and do not
// hide PR20_Lib.PR20_Global from assemblies that reference the program (the tests).
namespace GroupLoopOperation { }
namespace MathExpressOperation { }
namespace MessageComunication { }
namespace PR20 { }
namespace PR20_Global { }

namespace PR48Recorder
{
    /// <summary>
    /// PR20.FirmwareVer (MainForm.Import.cs) is the newest recorder firmware this program knows: a
    /// configuration from a newer one only brings a notice. Inside namespace PR48Recorder this
    /// class is found before the namespace PR20 above.
    /// </summary>
    static class PR20
    {
        public const int FirmwareVer = 170;
    }
}
