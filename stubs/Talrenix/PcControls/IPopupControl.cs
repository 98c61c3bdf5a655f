// Stand-in for the maker's Talrenix.PcControls library: a control that a PopupForm hosts.
using System;
using System.Windows.Forms;

namespace Talrenix.PcControls
{
    public interface IPopupControl
    {
        UserControl Control { get; }
        /// <summary>True while the popup is to show its other size.</summary>
        bool IsOtherSize { get; }
        bool ButtonsVisible { get; set; }
        event EventHandler OtherSizeChanged;
        event EventHandler Expanded;
    }
}
