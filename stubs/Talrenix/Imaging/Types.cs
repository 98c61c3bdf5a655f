// Stand-in for the maker's Talrenix.Imaging library: the small shared types of the drawing controls.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Talrenix.Imaging
{
    /// <summary>The off-screen bitmap a control and its decorators draw on.</summary>
    public class State
    {
        public Bitmap Bitmap { get; set; }
        public Graphics Graphics { get; set; }
    }

    /// <summary>A control that draws through decorator delegates.</summary>
    public interface IDecorator
    {
    }

    public class DecoratorEventArgs : EventArgs
    {
        public DecoratorEventArgs(State state)
        {
            State = state;
        }

        public State State { get; }
    }

    /// <summary>The tolerance offsets from the target after a drag; setting Cancel reverts them.</summary>
    public class DragEventArgs : CancelEventArgs
    {
        public DragEventArgs(int lower, int upper)
        {
            Lower = lower;
            Upper = upper;
        }

        public int Lower { get; }
        public int Upper { get; }
    }

    public class HightlightEventArgs : EventArgs
    {
        public HightlightEventArgs(int startIndex, int count)
        {
            StartIndex = startIndex;
            Count = count;
        }

        public int StartIndex { get; }
        public int Count { get; }
    }

    [Flags]
    public enum TriggerLine
    {
        None = 0,
        Pulse = 1,
        Start = 2,
        End = 4,
        Trigger = 8,
    }

    /// <summary>BandStrip draws one bar per reading; WaveForm adds a second bar for Value2 below the target.</summary>
    public enum TrendGraphType
    {
        BandStrip,
        WaveForm,
    }

    /// <summary>One reading: its deviations from the target, and any further values in Other.</summary>
    public class TrendGraphReading
    {
        public int Value1;
        public int Value2;
        public int[] Other;
        public bool Pass;
        public bool Learning;
    }

    /// <summary>The class a log entry was given; its colour marks the entry's bar.</summary>
    public class DataClass
    {
        public Color ClassColour;
        public string ClassName;
        public int ClassID;
        public int LogId;
    }
}
