/*
 * Defines an exception for configuration errors, built from a message alone or from a message and
 * an inner exception.
 */
using System;

namespace Core.Ixbetor
{
  public class IxbetorConfigurationException : ApplicationException
  {
    public IxbetorConfigurationException(string message)
      : base(message)
    {}

    public IxbetorConfigurationException(string message, Exception innerException)
      : base(message, innerException)
    { }
  }
}
