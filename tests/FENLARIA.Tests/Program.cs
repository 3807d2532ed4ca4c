using System;
using System.Threading;
using Xunit.Runners;

namespace FENLARIA.Tests
{
	/// <summary>
	/// Runs this assembly's tests inside its own process, so that the program's code finds the
	/// template, the placeholder and the native stand-ins beside the running exe
	/// (Application.StartupPath), as it does when FENLARIA.exe runs. Ends with "N passed, N failed"
	/// and exits non-zero when a test failed or none ran.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main()
		{
			int passed = 0, failed = 0;
			ManualResetEvent finished = new ManualResetEvent(false);
			using (AssemblyRunner runner = AssemblyRunner.WithoutAppDomain(typeof(Program).Assembly.Location))
			{
				runner.OnTestPassed = info =>
				{
					Interlocked.Increment(ref passed);
					Console.WriteLine("  Passed {0}", info.TestDisplayName);
				};
				runner.OnTestFailed = info =>
				{
					Interlocked.Increment(ref failed);
					Console.WriteLine("  Failed {0}\n{1}\n{2}", info.TestDisplayName, info.ExceptionMessage, info.ExceptionStackTrace);
				};
				runner.OnTestStarting = info => Console.WriteLine("  Start {0}", info.TestDisplayName);
				runner.OnExecutionComplete = info => finished.Set();
				runner.Start(parallel: false);
				// A test left waiting on a box fails the run instead of holding it.
				if (!finished.WaitOne(TimeSpan.FromMinutes(10)))
				{
					Console.WriteLine("{0} passed, {1} failed, timed out", passed, failed + 1);
					return 1;
				}
				while (runner.Status != AssemblyRunnerStatus.Idle)
					Thread.Sleep(100);
			}
			Console.WriteLine("{0} passed, {1} failed", passed, failed);
			return (failed == 0 && passed > 0) ? 0 : 1;
		}
	}
}
