using Talrenix.Communications;

namespace Talrenix.Cfm.Protocol
{
  /// <summary>
  /// A CFM communications instruction that is sent from a driver's 
  /// objects.
  /// </summary>
  public class CfmInstruction : Instruction
  {
    #region Fields
    /// <summary>
    /// Storage for structure.
    /// </summary>
    CommandStructure _cs;

    /// <summary>
    /// Storage for <see cref="Settings"/>
    /// </summary>
    ISettings _s;
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize the instruction with the custom predicate event
    /// handler.
    /// </summary>
    /// <param name="handler"></param>
    public CfmInstruction(PredicateEventHandler<ResponseEventArgs> handler) : base(handler) { }
    #endregion

    #region Properities

    /// <summary>
    /// Gets the <see cref="CommandStructure"/> representation of what
    /// was sent to the device.
    /// </summary>
    public CommandStructure Structure
    {
      // Kept so the reply handler can compare the response with the command that was actually
      // framed and sent.
      get { return _cs; }
      internal set { _cs = value; }
    }

    /// <summary>
    /// The <see cref="ISettings"/> when parameters are passed in the
    /// command structure construction.
    /// </summary>
    public ISettings Settings
    {
      // Null unless the generator attached settings for a write command.
      get { return _s; }
      internal set { _s = value; }
    }
    #endregion
  }
}
