using System;
using System.Collections;
using System.Text;

namespace aspNetMime
{
	/// <summary>
	/// The headers of a <see cref="MimePart">MimePart</see>, in the order they were added.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class HeaderCollection
	{
		private ArrayList headers = new ArrayList();

		/// <summary>
		/// Gets the number of headers in the collection.
		/// </summary>
		public int Count
		{
			get { return this.headers.Count; }
		}

		/// <summary>
		/// Gets the header at the specified index.
		/// </summary>
		public Header this[int index]
		{
			get { return (Header)this.headers[index]; }
		}

		/// <summary>
		/// Gets or sets the first header with the specified name, compared without case. Getting
		/// returns null when there is none; setting replaces it, adds the header when there is none,
		/// and removes it when the value is null. A header that is set takes the name it is set under.
		/// </summary>
		public Header this[string headerName]
		{
			get
			{
				int index = this.IndexOf(headerName);
				return (index > -1) ? (Header)this.headers[index] : null;
			}
			set
			{
				int index = this.IndexOf(headerName);
				if (value != null)
				{
					value.Name = headerName;
				}
				if (index < 0)
				{
					if (value != null)
					{
						this.headers.Add(value);
					}
				}
				else if (value == null)
				{
					this.headers.RemoveAt(index);
				}
				else
				{
					this.headers[index] = value;
				}
			}
		}

		/// <summary>
		/// Adds a header at the end of the collection.
		/// </summary>
		/// <param name="header">The header to add.</param>
		/// <returns>The index at which the header was added.</returns>
		public int Add(Header header)
		{
			return this.headers.Add(header);
		}

		/// <summary>
		/// Gets the value of a parameter of a header.
		/// </summary>
		/// <param name="headerName">Name of the header.</param>
		/// <param name="parameterName">Name of the parameter.</param>
		/// <returns>The value of the parameter, or null when the header or the parameter is missing.</returns>
		public string GetHeader(string headerName, string parameterName)
		{
			Header header = this[headerName];
			if (header == null)
			{
				return null;
			}
			return header.HeaderParameters[parameterName];
		}

		/// <summary>
		/// Returns the headers as text, one after another.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			foreach (Header header in this.headers)
			{
				text.Append(header.ToString());
			}
			return text.ToString();
		}

		private int IndexOf(string headerName)
		{
			for (int ii = 0; ii < this.headers.Count; ii++)
			{
				if (string.Compare(((Header)this.headers[ii]).Name, headerName, true) == 0)
				{
					return ii;
				}
			}
			return -1;
		}
	}
}
