using System;

namespace DriverSwitcher.Tests {
    // Mono at times crashes when Main returns, as xunit's generated Main does.
    internal static class EntryPoint {
        private static void Main(String[] args) {
            Environment.Exit(Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult());
        } // end of method Main
    } // end of class EntryPoint
} // end of namespace DriverSwitcher.Tests
