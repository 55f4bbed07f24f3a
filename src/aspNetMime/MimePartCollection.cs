using System;
using System.Collections;

namespace aspNetMime
{
	/// <summary>
	/// The child parts of a <see cref="MimePart">MimePart</see>, in order.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class MimePartCollection
	{
		private ArrayList mimeParts = new ArrayList();

		/// <summary>
		/// Gets the number of parts in the collection.
		/// </summary>
		public int Count
		{
			get { return this.mimeParts.Count; }
		}

		/// <summary>
		/// Gets the part at the specified index.
		/// </summary>
		public MimePart this[int index]
		{
			get { return (MimePart)this.mimeParts[index]; }
		}

		/// <summary>
		/// Adds a part at the end of the collection.
		/// </summary>
		/// <param name="mimePart">The part to add.</param>
		/// <returns>The index at which the part was added.</returns>
		public int Add(MimePart mimePart)
		{
			return this.mimeParts.Add(mimePart);
		}
	}
}
