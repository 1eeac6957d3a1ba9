/*
 * Runs the SetupHosts tool under mono against a hosts file in a temporary folder. It checks that
 * the tool appends one entry after the existing lines and adds nothing on a second run. It also
 * checks that the entry is still added when the file holds only a commented-out copy or a longer
 * host name starting with it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class SetupHostsTests
{
	[Fact]
	public void AddsTheEntryOnceAfterTheOthers()
	{
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		// Where that path is not rooted, as on Unix, Path.Combine yields a file of that literal
		// name inside dir.
		string hosts = Path.Combine(dir, @"C:\Windows\System32\drivers\etc\hosts");
		File.WriteAllText(hosts, "127.0.0.1 localhost");
		RunSetupHosts(dir);
		Assert.Equal("127.0.0.1 localhost" + Environment.NewLine + "127.0.0.1 local.demo-site.example", File.ReadAllText(hosts));
		RunSetupHosts(dir);
		Assert.Equal("127.0.0.1 localhost" + Environment.NewLine + "127.0.0.1 local.demo-site.example", File.ReadAllText(hosts));
		File.WriteAllText(hosts, "#127.0.0.1 local.demo-site.example\n127.0.0.1 local.demo-site.example.org");
		RunSetupHosts(dir);
		Assert.EndsWith("org" + Environment.NewLine + "127.0.0.1 local.demo-site.example", File.ReadAllText(hosts));
		Directory.Delete(dir, true);
	}

	private static void RunSetupHosts(string dir)
	{
		var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(SetupHostsTests).Assembly.Location), "SetupHosts.exe") + "\"") { WorkingDirectory = dir, UseShellExecute = false };
		using (Process process = Process.Start(start))
		{
			process.WaitForExit();
			// Any nonzero exit code fails the test.
			Assert.Equal(0, process.ExitCode);
		}
	}
}
