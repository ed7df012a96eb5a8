using System;

namespace VD.Core
{
    /// <summary>
    /// An error of the application that its message explains to the user.
    /// </summary>
    [Serializable]
    public class TelmeLinException : Exception
    {
        public TelmeLinException(string message) : base(message)
        {
        }

        public TelmeLinException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A licence key that is not valid.
    /// </summary>
    [Serializable]
    public class InvalidLicenseException : TelmeLinException
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The registration of a licence failed; Details tells what happened.
    /// </summary>
    [Serializable]
    public class RegistrationException : TelmeLinException
    {
        public RegistrationException(string message, string details) : base(message)
        {
            Details = details;
        }

        public string Details { get; private set; }
    }
}
