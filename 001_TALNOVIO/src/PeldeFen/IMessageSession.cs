using System;

namespace PeldeFen
{
  /// <summary>
  /// The session a message arrived on, handed to each MessageHandler so it can answer.
  /// </summary>
  public interface IMessageSession
  {
    void SendMessage(IMessage message);

    void Close(bool waitUntilLastWriteIsFinished);
  }

  public delegate void MessageHandler(IMessageSession session, IMessage message);
}
