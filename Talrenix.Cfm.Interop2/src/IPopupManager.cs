/*
 * Dual COM interface for showing and hiding popups, either all at once or one addressed by device
 * id and channel, and for reading and setting their window size, location, name, top-most flag and
 * border style.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("71977E8E-965A-4C82-A563-899881449C91")]
    public interface IPopupManager
    {
        int PopupCount { get; }
        void ShowAll();
        void HideAll();
        void Show(int id, int channel);
        void Hide(int id, int channel);
        /// <summary>
        /// Size and Point are System.Drawing structs and FormBorderStyle is a Windows Forms enum,
        /// so COM callers receive them as marshalled structs and an integer value.
        /// </summary>
        Size GetSize(int id, int channel);
        Point GetLocation(int id, int channel);
        string GetName(int id, int channel);
        bool GetTopMost(int id, int channel);
        FormBorderStyle GetBorderStyle(int id, int channel);
        void SetSize(int id, int channel, Size size);
        void SetLocation(int id, int channel, Point location);
        void SetName(int id, int channel, string name);
        void SetTopMost(int id, int channel, bool value);
        void SetBorderStyle(int id, int channel, FormBorderStyle value);
    }
}
