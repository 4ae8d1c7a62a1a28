using System;

namespace DriverSwitcher.Tests {
    // The test exe's entry point in place of xunit's generated one: Mono at times crashes while
    // it ends its threads after Main returns, which Environment.Exit does not do.
    internal static class EntryPoint {
        private static void Main(String[] args) {
            Environment.Exit(Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult());
        } // end of method Main
    } // end of class EntryPoint
} // end of namespace DriverSwitcher.Tests
