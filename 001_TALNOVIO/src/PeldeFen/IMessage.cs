using System;

namespace PeldeFen
{
  /// <summary>
  /// One message kind on the wire. Id goes before the body; Read makes a new message from the
  /// bytes at bufferOffset and Write puts this one's body there, each moving bufferOffset past it.
  /// </summary>
  public interface IMessage
  {
    int Id { get; }

    IMessage Read(Byte[] buffer, ref int bufferOffset);

    void Write(Byte[] buffer, ref int bufferOffset);
  }
}
