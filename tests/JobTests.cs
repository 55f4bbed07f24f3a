using System;
using System.IO;
using aspNetMime;

// Setup shared by the job tests: they begin behind the licence check, as a passed check leaves
// it, and each gets a folder of its own.
public abstract class JobTests : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

	protected JobTests()
	{
		MimeMessage.libraryState = true;
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}
}
