// Stand-in for the maker's Talrenix.PcControls library: the stored geometry and options of a popup
// window, in its normal size and its other size.
using System.Drawing;

namespace Talrenix.PcControls
{
    public interface IPopupSettings
    {
        bool UsePopup { get; set; }
        Point PopupLocation { get; set; }
        Size PopupSize { get; set; }
        /// <summary>Percent, 0 to 100.</summary>
        double PopupOpacity { get; set; }
        bool ShowButtons { get; set; }
        Size PopupSize2 { get; set; }
        Point PopupLocation2 { get; set; }
        bool IsDoubles { get; set; }
        bool ReversePlot { get; set; }
    }
}
