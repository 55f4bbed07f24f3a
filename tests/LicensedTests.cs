using System;
using System.IO;
using aspNetMime;

// Setup shared by the tests that begin behind the licence check, as a passed check leaves it;
// each gets a folder of its own.
public abstract class LicensedTests : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

	protected LicensedTests()
	{
		MimeMessage.libraryState = true;
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}
}
