using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using System;

namespace VerificationExample {
    /// <summary>
    /// Does the verification host's part: runs the plug-in's checks for a context
    /// (first argument, default Setup) and prints each title, result and details.
    /// </summary>
    static class Program {
        static int Main(string[] args) {
            var context = args.Length > 0 ? (ExecutionContext)Enum.Parse(typeof(ExecutionContext), args[0]) : ExecutionContext.Setup;
            ISystemCheckFactory factory = new SystemCheckFactory();
            var failed = 0;
            foreach (var check in factory.CreateSystemChecks()) {
                Console.WriteLine(check.Title);
                var result = check.Execute(context);
                if (result == null) {
                    Console.WriteLine("  Not run in context " + context + ".");
                    continue;
                }
                Console.WriteLine("  " + (result.Passed ? "Passed: " : "Failed: ") + result.Message);
                foreach (var item in result.Details) {
                    Console.WriteLine("    " + item);
                }
                if (!result.Passed) {
                    failed++;
                }
            }
            return failed;
        }
    }
}
