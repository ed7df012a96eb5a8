using System;
using VD.Core;

/// <summary>
/// Test helper: the exit code tells which licence checks passed for the key given as argument
/// (1: ValidateLicense accepted it, 2: IsRegistered, 4: History available); 0 when all refuse.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        var core = FunctionalityManagementCore.Instance;
        int result = 0;
        try
        {
            if (core.ValidateLicense(args[0]))
                result |= 1;
        }
        catch (InvalidLicenseException)
        {
        }
        if (core.IsRegistered)
            result |= 2;
        if (core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.History, false))
            result |= 4;
        return result;
    }
}
