namespace Talrenix.Cfm.Calibration
{
    /// <summary>The lower bounds in pounds of the calibration's force ranges (the form's eight rows), and their count.</summary>
    public enum PeakRange
    {
        RangeCount = 8,
        Lb300 = 300,
        Lb500 = 500,
        Lb1000 = 1000,
        Lb1500 = 1500,
        Lb2000 = 2000,
        Lb2500 = 2500,
        Lb3000 = 3000,
        Lb3500 = 3500,
    }
}
