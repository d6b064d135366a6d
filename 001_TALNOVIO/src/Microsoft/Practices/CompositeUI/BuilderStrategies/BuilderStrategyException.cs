/*
 * Serializable exception type whose four constructors each pass their arguments unchanged to the
 * matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Microsoft.Practices.CompositeUI.BuilderStrategies
{
    [Serializable()]
  public class BuilderStrategyException : Exception
  {
    public BuilderStrategyException()
      : base() {}

    public BuilderStrategyException(string message)
      : base(message) {}

    public BuilderStrategyException(string message, Exception innerException)
      : base(message, innerException) {}

    /// <summary>
    /// The serialization constructor rebuilds the exception from stored data when it is
    /// deserialized.
    /// </summary>
    protected BuilderStrategyException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context){}
  }
}
