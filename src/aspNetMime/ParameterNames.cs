using System;

namespace aspNetMime
{
	/// <summary>
	/// Names of the header parameters the library reads and writes.
	/// </summary>
	[CLSCompliant(true)]
	public sealed class ParameterNames
	{
		private ParameterNames()
		{
		}

		public const string Boundary = "boundary";
		public const string CharSet = "charset";
		public const string Filename = "filename";
		public const string Name = "name";
	}
}
