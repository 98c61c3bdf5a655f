using System.Collections.Generic;

namespace Talrenix.Cfm.Protocol
{
  /// <summary>
  /// Provides multi-command structures for a <see cref="CfmInstruction"/> or
  /// a single command structure if not needed.
  /// </summary>
  /// <remarks>
  /// Sometimes requests on the device provide multiple commands, i.e. a
  /// command that sets the maximum default and its subsequent setting command
  /// or the ReadProfile command that has a header, then 8 more commands.  This
  /// collection provides a way to store those multiple commands as an 
  /// Instruction object and provide a handler that will allow them to be 
  /// recorded appropriately when arriving to the device (or not set as 
  /// returned).
  /// </remarks>
  public class CfmInstructionCollection : CfmInstruction, IEnumerable<IResponse>
  {/* CfmInstructionCollection Class */
    #region Fields
    /// <summary>
    /// List to use for the colleciton.
    /// </summary>
    List<IResponse> _r = new List<IResponse>();
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize the instruction with the custom predicate event
    /// handler.
    /// </summary>
    /// <param name="handler"></param>
    public CfmInstructionCollection(Talrenix.Communications.PredicateEventHandler<Talrenix.Communications.ResponseEventArgs> handler) : base(handler) { }
    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the <see cref="IResponse"/> response at the index in the
    /// collection.
    /// </summary>
    /// <param name="index">Index in the collection.</param>
    /// <returns><see cref="IResponse"/></returns>
    public IResponse this[int index]
    {
      // Holds the responses received for this instruction, not the commands sent. Indexing past
      // Count throws.
      get { return _r[index]; }
    }

    /// <summary>
    /// Gets the number of responses in the collection.
    /// </summary>
    public int Count
    {
      get { return _r.Count; }
    }

    /// <summary>
    /// Add a <see cref="IResponse"/> to the collection
    /// </summary>
    /// <param name="r"></param>
    public void Add(IResponse r)
    {
      // Responses are kept in arrival order. The handler adds them one at a time as each reply
      // comes in, e.g. a profile header followed by its later entries.
      _r.Add(r);
    }
    #endregion

    #region IEnumerable<IResponse> Members

    /// <summary>
    /// Gets an IEnumerator for the class.
    /// </summary>
    /// <returns>
    /// IEnumerator 
    /// </returns>
    public IEnumerator<IResponse> GetEnumerator()
    {
      // Enumerates the live list, so adding a response while enumerating throws.
      return _r.GetEnumerator();
    }
    
    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Gets an IEnumerator for the class.
    /// </summary>
    /// <returns>
    /// IEnumerator
    /// </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      // The non-generic enumerator walks the same list in the same order as the generic one.
      return ((System.Collections.IEnumerable)_r).GetEnumerator();
    }
    
    #endregion
  }/* CfmInstructionCollection Class */
}
