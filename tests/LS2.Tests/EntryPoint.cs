using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace LS2.Tests
{
    public static class EntryPoint
    {
        public static int Main(string[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            // xunit starts an exit watchdog timer as the run ends; Mono aborts when it is still
            // starting while the process shuts down, so give it a moment first.
            Thread.Sleep(200);
            return result;
        }
    }
}
