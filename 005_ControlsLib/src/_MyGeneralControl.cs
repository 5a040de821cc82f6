using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib {
}
