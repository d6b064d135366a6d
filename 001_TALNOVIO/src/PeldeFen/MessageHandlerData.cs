/*
 * Bundles an IMessage, a MessageHandler and an AcceptUnencrypted flag into one object. The
 * constructor sets all three, and each can be replaced later through its setter.
 */
namespace PeldeFen
{
  public class MessageHandlerData
  {
    public IMessage Message
    {
      get
      {
        return _message;
      }
      set
      {
        _message = value;
      }
    }

    public MessageHandler MessageHandler
    {
      get
      {
        return _messageHandler;
      }
      set
      {
        _messageHandler = value;
      }
    }

    public bool AcceptUnencrypted
    {
      get
      {
        return _acceptUnencrypted;
      }
      set
      {
        _acceptUnencrypted = value;
      }
    }

    public MessageHandlerData(
      IMessage message,
      MessageHandler messageHandler,
      bool acceptUnencrypted)
    {
      _message = message;
      _messageHandler = messageHandler;
      _acceptUnencrypted = acceptUnencrypted;
    }

    /// <summary>
    /// These initializers run before the constructor body, which always overwrites them, so they
    /// only describe the state during construction.
    /// </summary>
    private IMessage _message = null;
    private MessageHandler _messageHandler = null;
    private bool _acceptUnencrypted = false;
  }
}
