/*
 * Parses floats with one fixed culture, so results do not depend on the machine's locale.
 */
using System.Globalization;

namespace OfferServiceSDK.Extensions {
    internal static class TryParse {
        public static bool TryParsInENCulture(string str, out float value) {
            // Only a decimal point is allowed, so a sign, whitespace or group separator makes
            // parsing fail.
            return float.TryParse(str, NumberStyles.AllowDecimalPoint, enCulture, out value);
        }
        public static CultureInfo enCulture = CultureInfo.CreateSpecificCulture("en-EN");
    }
}
