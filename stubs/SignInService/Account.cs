// Stand-in for the sign-in services of Facebook and Twitter (their OAuth accounts and post calls),
// which are not rebuilt. No sign-in window exists, so an account never signs in, and the service
// refuses its posts as it refuses those of an account that has not signed in.
namespace SignInService
{
    public class Account
    {
        public bool IsSignedIn
        {
            get { return false; }
        }

        /// <summary>Posts a message with a link; false when the service refuses it.</summary>
        public bool Post(string message, string link)
        {
            return IsSignedIn;
        }
    }
}
