namespace Talrenix.Cfm.Library
{
    /// <summary>
    /// Device family, set by ReadId (Cfm2000, Cfm2100 or Cfm4000). The other names guard code
    /// that only works on a 2100 (its interface and I/O settings, NT channel settings), so they
    /// are 2100 aliases.
    /// </summary>
    public enum CfmType
    {
        Cfm4000 = 0,
        Cfm2000 = 1,
        Cfm2100 = 2,
        Cfm1000 = 3,
        Cfmi100 = 4,
        Cfmi100_IAB = 5,
        Cfm1500 = Cfm2100,
        CfmIo = Cfm2100,
        SRS01 = Cfm2100,
        HT = Cfm2100,
    }

    /// <summary>
    /// Logging state of a device model. On is Logging and Inactive is Off.
    /// </summary>
    public enum CfmLogState
    {
        Off = 0,
        Logging = 1,
        Viewing = 2,
        Inactive = Off,
        On = Logging,
    }
}
