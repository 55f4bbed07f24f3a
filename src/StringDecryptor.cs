// STAND-IN: the project's string decryptor is not part of this code base. This stand-in returns
// its argument unchanged and decodes nothing, so every hidden text stays as it is written and
// the paths that hinge on one give no real-world result.

internal static class StringDecryptor
{
	internal static string Decrypt(string text)
	{
		return text;
	}
}
