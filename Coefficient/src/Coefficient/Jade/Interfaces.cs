using System.Xml;              // For Xml Document serialization.
using Coefficient.Jade.StringValidation;   // For StringValidation interfaces.
using System.Windows.Forms; // For SingleInstance support.


namespace Coefficient.Jade {
  // #################################################################
  
  #region Xml Document Serialization

  /// <summary>
  /// Implement this interface in classes for which Xml document serialization should
  /// be provided.
  /// </summary>
  public interface IXmlDocumentSerializable {
    /// <summary>
    /// Both methods work on an element that the caller has already created or located.
    /// </summary>
    void WriteXml(XmlElement element);
    void ReadXml (XmlElement element);
  }
  
  #endregion
  // #################################################################

  #region Single instance interfaces
  
  public delegate void WindowProcedure(Message message, ref bool cancel);
  /// <summary>
  /// This interface must be implemented on the main form of an application which
  /// supports having only one instance.
  /// </summary>
  public interface ISingleInstance {
    event WindowProcedure MainFormWndProc;
    /// <summary>
    /// This matches Form.Handle, so a Form implementing the interface already supplies it.
    /// </summary>
    System.IntPtr Handle { get; }
    void InternalHandleCommand(string command);
  }
  
  #endregion
  // #################################################################

  #region Text validation interface
  
  namespace StringValidation {
    public interface IStringPolicyValidator {
      /// <summary>
      /// No nulls are expected in the array.
      /// </summary>
      /// <param name="text">The text to validate.</param>
      /// <returns>True if validation was successful, false otherwise.</returns>
      bool Validate(char[] text);
      string Message          { get; }
      /// <summary>
      /// This is the message with a {0} placeholder for the field name.
      /// </summary>
      string MessageWithField { get; }
    }
  }
  
  #endregion

}
