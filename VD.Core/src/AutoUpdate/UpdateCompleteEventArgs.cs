using System;

namespace VD.Core.AutoUpdate
{
    /// <summary>
    /// Tells whether the installer of the new version was downloaded.
    /// </summary>
    public class UpdateCompleteEventArgs : EventArgs
    {
        public UpdateCompleteEventArgs(bool isSuccessfull)
        {
            IsSuccessfull = isSuccessfull;
        }

        public bool IsSuccessfull { get; private set; }
    }
}
