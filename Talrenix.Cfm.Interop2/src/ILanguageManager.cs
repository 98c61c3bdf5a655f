/*
 * Dual COM interface for choosing and querying the interface language by code; the fixed DispId
 * values keep late-bound IDispatch callers working if members are reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true)]
    [Guid("B48F51CD-9F1C-4842-859F-2E20182F3BFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILanguageManager
    {
        [DispId(1)]
        bool SetLanguage(string langCode);

        [DispId(2)]
        bool HasLanguage(string langCode);

        [DispId(3)]
        string[] GetLanguages();

        [DispId(4)]
        string GetCurrentLanguage();
    }
}
