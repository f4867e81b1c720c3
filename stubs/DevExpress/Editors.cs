// Stand-in for the DevExpress XtraEditors controls and tooltip controller (commercial, not served by
// any registry here), written on the WinForms controls that they extend.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button { }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterControl : Splitter { }
}

namespace DevExpress.Utils
{
    public class AppearanceOptions { public bool UseFont { get; set; } }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    /// <summary>Holds the look of a form's tooltips.</summary>
    public class ToolTipController
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
