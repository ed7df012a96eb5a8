using System;
using System.Collections.Generic;
using VD.Core;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The application's (010) jobs that run without WPF.
    /// </summary>
    public class AppTests
    {
        [Fact]
        public void RefusedFunctionTellsTheUserOnlyWhenAskedTo()
        {
            var core = FunctionalityManagementCore.Instance;
            var notices = new List<Tuple<FunctionalityManagementCore.LimitedFunctions, object>>();
            var owner = new object();
            core.LicenseRequiredNotice = (function, window) => notices.Add(Tuple.Create(function, window));
            try
            {
                Assert.False(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Burn, true, owner));
                Assert.False(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.History, false, owner));
                Assert.True(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Undefined, true, owner));
                Assert.Equal(new[] { Tuple.Create(FunctionalityManagementCore.LimitedFunctions.Burn, owner) }, notices);
            }
            finally
            {
                core.LicenseRequiredNotice = null;
            }
        }
    }
}
