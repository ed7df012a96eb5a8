using System;
using System.Text.RegularExpressions;

namespace DevLib.Utilities
{
    public interface IUserHelper
    {
        string RemoveUserName(string text);
    }

    public class UserHelper : IUserHelper
    {
        /// <summary>
        /// Replaces the user's name (e.g. in profile paths) by %USERNAME% before a text is reported.
        /// </summary>
        public string RemoveUserName(string text)
        {
            var userName = Environment.UserName;
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(userName))
            {
                return text;
            }

            return Regex.Replace(text, Regex.Escape(userName), "%USERNAME%", RegexOptions.IgnoreCase);
        }
    }
}
