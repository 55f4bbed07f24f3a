using System;
using System.Text;
using System.Collections;

namespace aspNetMime
{
	/// <summary>
	/// A collection of <see cref="Address">Address</see> objects (<see cref="Address">Address</see>).
	/// Supports <c>foreach</c> enumeration, <see cref="Item">indexed properties</see>,
	/// <see cref="Add">addition</see> and <see cref="Remove">removal</see> of objects,
	/// managing <see cref="Count">size</see> of the collection
	/// and <see cref="GetEnumerator">enumeration</see>.
	/// </summary>
	/// <remarks>
	/// This class is basically a wrapper around <see cref="ArrayList">ArrayList</see>, 
	/// used because ArrayLists are not type safe. You should therefore avoid using 
	/// the base class methods and use the wrapper methods instead, unless you know what you are doing.
	/// </remarks>
	[Serializable]
	[CLSCompliant(true)]
	public class AddressCollection : IList
	{
		/// <summary>
		/// To add items to the collection, you should use <see cref="Add">Add</see>
		/// or <see cref="Insert">Insert</see> instead
		/// </summary>
		private ArrayList addresses;

		/// <summary>
		/// Default Ctor. Creates a new AddressCollection.
		/// </summary>
		public AddressCollection(): this(1)
		{
		}

		/// <summary>
		/// Ctor that takes an initial size.
		/// </summary>
		/// <param name="initialCount">Initial size of the list.</param>
		public AddressCollection(int initialCount)
		{
			// This runs first in every constructor, before the inner list is created.
			LibraryInitializer.Initialize(ref MimeMessage.libraryState);
			addresses = new ArrayList(initialCount);
		}
		/// <summary>
		/// Determines whether a collection contains a specified <see cref="Address">Address</see> object.
		/// </summary>
		/// <param name="address">The <see cref="Address">Address</see> object to locate in the collection.</param>
		/// <returns>Returns <c>true</c> if the collection contains the specified object;
		/// otherwise, <c>false</c></returns>
		public bool Contains( Address address ) 
		{
			return addresses.Contains( address );
		}
		bool IList.Contains( object Address ) 
		{
			return addresses.Contains( Address );
		}
		/// <summary>
		/// Determines whether a collection contains a <see cref="Address">Address</see> object with the specified 
		/// <see cref="Address.EmailAddress">Address.EmailAddress</see> property.
		/// </summary>
		/// <param name="emailAddress">String containing the email address to locate in the collection.</param>
		/// <returns>Returns <c>true</c> if the collection contains the specified object with given <c>EmailAddress</c>;
		/// otherwise, <c>false</c></returns>
		public bool Contains( string emailAddress ) 
		{
			for (int i=0; i<addresses.Count; i++) 
			{
				// This is an exact, case-sensitive comparison with no trimming.
				if( addresses[i] != null && ((Address)addresses[i]).EmailAddress == emailAddress )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether a collection contains a <see cref="Address">Address</see> object with the specified 
		/// <see cref="Address.EmailAddress">Address.EmailAddress</see> property.
		/// </summary>
		/// <param name="emailAddress">String containing the email address to locate in the collection.</param>
		/// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
		/// <returns>Returns <c>true</c> if the collection contains the specified object with given <c>EmailAddress</c>;
		/// otherwise, <c>false</c></returns>
		public bool Contains( string emailAddress, bool ignoreCase) 
		{
			// A null search address never matches, even when entries have a null EmailAddress.
			bool exists = false;
			if (emailAddress == null)
			{
				return exists;
			}
			if (!ignoreCase)
			{
				exists = this.Contains(emailAddress);
			}
			else
			{
				// Both sides are trimmed and lower-cased. Null entries and entries without an
				// address are skipped.
				emailAddress = emailAddress.Trim().ToLower();
				for (int i = 0; i < addresses.Count; i++) 
				{
					Address adrs = (Address)addresses[i];
					if (adrs != null && adrs.EmailAddress != null && adrs.EmailAddress.Trim().ToLower() == emailAddress)
					{
						exists = true;
						break;
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// Indexer property to get or set an element (<see cref="Address">Address</see>)
		/// at a specified <c>index</c>. For example:
		/// <code>
		/// AddressCollection addCol = new AddressCollection(5);
		/// Address a = new Address("john@somedomain.example");
		/// Address b = new Address("bill@somedomain.example");
		/// addCol.Add(a);
		/// addCol.Add(b);
		/// Address res = addCol[0];	// res == Address a
		/// res = addCol[2];			// ArgumentOutOfRangeException
		/// </code>
		/// </summary>
		public Address this[int index] 
		{
			get 
			{
				return (Address)addresses[index];
			}
			set 
			{
				addresses[index] = value;
			}
		}

		object IList.this[int index] 
		{
			get 
			{
				return this[index];
			}
			set 
			{
				// A value that is not an Address is ignored silently, with no exception.
				if( value is Address )
					this[index] = (Address)value;
			}
		}

		/// <summary>
		/// Indexer property to get or set an element (<see cref="Address">Address</see>) 
		/// with a specified <c>emailAddress</c>. For example:
		/// <code>
		/// AddressCollection addCol = new AddressCollection(5);
		/// Address a = new Address("john@somedomain.example");
		/// Address b = new Address("bill@somedomain.example");
		/// addCol.Add(a);
		/// addCol.Add(b);
		/// Address res = addCol["john@somedomain.example"];	// res == Address a
		/// res = addCol["someone@somedomain.example"];		// res == null
		/// </code>
		/// </summary>
		public Address this[string emailAddress]
		{
			get 
			{
				Address res = null;
				// The lookup ignores case but does not trim. It returns the first match, or null
				// if none is found.
				string adr = emailAddress.ToLower();
				for (int i=0; i<addresses.Count; i++) 
				{
					if( addresses[i] != null && ((Address)addresses[i]).EmailAddress.ToLower() == adr )
					{
						return (Address)addresses[i];
					}
				}
				return res;
			}
		}

		/// <summary>
		/// Copies all the elements from the current <c>AddressCollection</c> to the
		/// specified one-dimensional <c>array</c>, starting at the specified destination
		/// array index.
		/// </summary>
		/// <param name="array">Array that is the destination of the elements copied from
		/// current <c>AddressCollection</c>.</param>
		/// <param name="index">Index in <c>array</c> where copying begins.</param>
		/// <exception cref="ArgumentException">The number of elements in the source <c>AddressCollection</c>
		/// is greater than the available space from <c>index</c> to the end of the destination <c>array</c>.
		/// </exception>
		public void CopyTo(Array array, int index) 
		{
			// The check requires room for every element. For example, an array of length 5 with
			// index 3 holds at most 2, so Count 3 throws.
			if( array.Length - index >= Count ) 
			{
				for (int i=0; i<Count; i++) 
				{
					array.SetValue(addresses[i], index+i);
				}
			}
			else
			{
				throw new ArgumentException(StringDecryptor.Decrypt("ᒽᓑᓎᒉᒪᓛᓛᓊᓢᒉᓝᓘᒉᒬᓘᓙᓢᒉᒽᓘᒉᓖᓞᓜᓝᒉᓑᓊᓟᓎᒉᓎᓗᓘᓞᓐᓑᒉᓎᓕᓎᓖᓎᓗᓝᓜᒉᓝᓘᒉᓌᓘᓙᓢᒉᓊᓕᓕᒉᓝᓑᓎᒉᓒᓝᓎᓖᓜᒉᓏᓛᓘᓖᒉᓝᓑᓒᓜᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᒗ"), StringDecryptor.Decrypt("ᒪᓛᓛᓊᓢ"));
			}
		}

		/// <summary>
		/// Copies all the elements from the current <c>AddressCollection</c> to the
		/// specified <c>AddressCollection</c>.
		/// </summary>
		/// <param name="addresses">Destination <c>AddressCollection</c> that is the destination of the elements copied from
		/// current <c>AddressCollection</c>.</param>
		public void CopyTo(AddressCollection addresses) 
		{
			// This appends to the target without clearing it, and both collections then hold the
			// same Address instances.
			addresses.GetInnerList().AddRange(this.GetInnerList());
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <returns>Returns the internal ArrayList.</returns>
		internal ArrayList GetInnerList() 
		{
			return addresses;
		}

		/// <summary>
		/// Gets the number of elements actually contained in the <c>AddressCollection</c>.
		/// </summary>
		public int Count 
		{
			get 
			{
				return addresses.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the <c>AddressCollection</c> is synchronized
		/// (thread-safe). This is basically just a wrapper for the Synchronized-method of <c>ArrayList</c>.
		/// </summary>
		public bool IsSynchronized 
		{
			get 
			{
				return addresses.IsSynchronized;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <c>AddressCollection</c>.
		/// </summary>
		public object SyncRoot 
		{
			get 
			{
				return addresses.SyncRoot;
			}
		}

		/// <summary>
		/// Adds an object to the end of <c>AddressCollection</c>.
		/// </summary>
		/// <param name="address">The <see cref="Address">Address</see> to be added to 
		/// the end of the <c>AddressCollection</c>. The value can be <strong>null</strong>. 
		/// </param>
		/// <returns>Returns the <c>AddressCollection</c> index at which the <c>value</c> has been
		/// added.</returns>
		public int Add( Address address ) 
		{
			return addresses.Add( address );
		}

		int IList.Add( object Object ) 
		{
			// As the IList contract allows, -1 means the object was not added.
			if( Object is Address ) 
			{
				return Add( (Address)Object );
			}
			return( -1 );
		}

		/// <summary>
		/// Adds a new email address and name at the end of <c>AddressCollection</c> 
		/// using the internal overloaded version of <see cref="Add( Address )">Add</see>.
		/// </summary>
		/// <param name="emailAddress">Email address to be added.</param>
		/// <param name="name">Name for the email address to be added.</param>
		public int Add( string emailAddress, string name ) 
		{
			// The parts are joined into one raw string and parsed, so name and address go through
			// the same rules as parsed input.
			Address adr = new Address( name + StringDecryptor.Decrypt("ᒉᒥ") + emailAddress + StringDecryptor.Decrypt("ᒧ") );
			return addresses.Add( adr );
		}

		/// <summary>
		/// Removes all elements from the <c>AddressCollection</c>.
		/// </summary>
		public void Clear() 
		{
			addresses.Clear();
		}

		/// <summary>
		/// Searches for the specified <c>Address</c> and returns the zero-based index of the 
		/// first occurrence within the entire <c>AddressCollection</c>.
		/// </summary>
		/// <param name="address">The <c>Address</c> to locate in the <c>AddressCollection</c>.</param>
		/// <returns>The zero-based index of the first occurrence of <c>value</c> in the entire
		/// <c>AddressCollection</c>, if found; otherwise, -1.</returns>
		public int IndexOf( Address address ) 
		{
			return addresses.IndexOf( address );
		}

		int IList.IndexOf( object Object ) 
		{
			return addresses.IndexOf( Object );
		}

		/// <summary>
		/// Searches for the specified <c>emailAddress</c> and returns the zero-based index of the 
		/// first occurrence within the entire <c>AddressCollection</c>. Only email address
		/// will be compared, not the name part of an <see cref="Address">Address</see> object.
		/// </summary>
		/// <param name="emailAddress">The email to locate in the <c>AddressCollection</c>.</param>
		/// <returns>The zero-based index of the first occurrence of <c>value</c> in the entire
		/// <c>AddressCollection</c>, if found; otherwise, -1.</returns>
		public int IndexOf( string emailAddress ) 
		{
			for (int i=0; i<addresses.Count; i++) 
			{
				// This is an exact match, like Contains(string). Only the first index is returned.
				if( addresses[i] != null && ((Address)addresses[i]).EmailAddress == emailAddress )
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Inserts an address into the <c>AddressCollection</c> at the specified <c>index</c>.
		/// </summary>
		/// <param name="index">The zero-based index at which <c>address</c> should be inserted.</param>
		/// <param name="address">The <see cref="Address">Address</see> object to insert. 
		/// The value can be <c>NULL</c>.</param>
		public void Insert( int index, Address address ) 
		{		
			addresses.Insert( index, address );
		}
		void IList.Insert( int Index, object Object ) 
		{
			// Unlike the IList indexer, which ignores other types, this throws for a non-Address.
			if( Object is Address ) 
			{
				addresses.Insert( Index, Object );
				return;
			}
			throw new ArgumentException( StringDecryptor.Decrypt("ᒽᓑᓒᓜᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᒉᓌᓊᓗᒉᓘᓗᓕᓢᒉᓌᓘᓗᓝᓊᓒᓗᒉᓊᓜᓙᒷᓎᓝᒶᓒᓖᓎᒗᒪᓍᓍᓛᓎᓜᓜᒉᓘᓋᓓᓎᓌᓝᓜᒗ"), StringDecryptor.Decrypt("ᒸᓋᓓᓎᓌᓝ") );
		}


		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		public bool IsFixedSize 
		{
			get 
			{
				return addresses.IsFixedSize;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly 
		{
			get 
			{
				return addresses.IsReadOnly;
			}
		}

		/// <summary>
		/// Removes a specified <c>Address</c> from the <c>AddressCollection</c>.
		/// </summary>
		/// <param name="address">The Address to remove from the <c>AddressCollection</c>. The value can be <c>NULL</c>.</param>
		public void Remove( Address address ) 
		{		
			addresses.Remove( address );
		}
		void IList.Remove( object Object ) 
		{
			// Non-Address objects are ignored.
			if( Object is Address ) 
			{
				addresses.Remove( Object );
			}
		}

		/// <summary>
		/// Removes the <c>Address</c> from the <c>AddressCollection</c> with given email address.
		/// Only email part given in the <paramref name="emailAddress"/> parameter will be compared,
		/// not the name part of an <see cref="Address">Address</see> object.
		/// </summary>
		/// <param name="emailAddress">Email address to remove.</param>
		public void Remove( string emailAddress ) 
		{		
			// Walking backwards keeps indexes that are not yet visited valid after RemoveAt. Every
			// matching entry is removed, not just the first.
			for (int i = addresses.Count - 1; i >= 0; i--) 
			{
				if( addresses[i] != null && ((Address)addresses[i]).EmailAddress == emailAddress )
				{
					addresses.RemoveAt( i );
				}
			}
		}

		/// <summary>
		/// Removes the <c>AddressCollection</c> item at the specified <c>index</c>.
		/// </summary>
		/// <param name="index">The zero-based index of the <see cref="Address">Address</see> to remove.</param>
		/// <remarks>
		/// In the following example shows you how to use RemoveAt method on an <c>AddressCollection</c>
		/// and how to iterate a <c>AddressCollection</c> object.
		/// <code>
		/// AddressCollection addresses = new AddressCollection();
		/// Address address = new Address("myaddress@somedomain.example");
		/// addresses.Add(address);
		/// addresses.RemoveAt(0);
		/// Address add ;
		/// for(int i=0; i&lt;addresses.Count; i++)
		/// {
		///		add = (Address)addresses[i];
		/// }
		/// </code>
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">index is less than zero.-or- index is equal to or greater than 
		/// <see cref="Count">Count</see>.</exception>
		public void RemoveAt( int index ) 
		{
			addresses.RemoveAt( index );
		}

		/// <summary>
		/// Returns an enumerator which enumerates all the elements of the <c>AddressCollection</c>.
		/// </summary>
		/// <returns>Returns an enumerator which enumerates all the elements of the <c>AddressCollection</c></returns>
		public System.Collections.IEnumerator GetEnumerator() 
		{
			return addresses.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator which enumerates all the elements of the <c>AddressCollection</c>
		/// in the given range.
		/// </summary>
		/// <param name="index">Zero-based index indicating the start of the range that the enumerator
		/// will cover.</param>
		/// <param name="count">Size of the range that the enumerator will cover.</param>
		/// <returns>Returns an enumerator covering the range of the <c>AddressCollection</c></returns>
		public System.Collections.IEnumerator GetEnumerator( int index, int count ) 
		{
			return addresses.GetEnumerator( index, count );
		}

		//
		// Methods below...
		//

		/// <summary>
		/// Concats an <c>AddressCollection</c> into a comma separated email address string.
		/// </summary>
		/// <returns>Returns a string containing all email addresses in the <c>AddressCollection</c>
		/// seperated by a comma.</returns>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			if (this.addresses.Count > 0) 
			{
				// ToArray with typeof(Address) requires every element to be an Address.
				Address[] add = (Address[])addresses.ToArray(typeof(Address));
				for (int i=0; i < add.Length; i++)
				{
					// Null entries, which Add and Insert allow, are left out.
					if (add[i] == null)
						continue;
					buffer.Append(add[i].ToString());
					// A separator is appended after each entry, and the final one is cut off
					// below.
					buffer.Append(StringDecryptor.Decrypt("ᒕᑶᑳ"));
				}
				// This removes the trailing separator, which this code treats as three characters
				// long.
				if (buffer.Length > 0)
					buffer.Remove(buffer.Length -3, 3);
			}
			// buffer is never null here, so the result is the built string, and an empty
			// collection gives an empty string.
			return ((buffer != null) ? buffer.ToString() : string.Empty);
		}

		/// <summary>
		/// Concats an <c>AddressCollection</c> into a comma separated email address string.
		/// Used in header processing.
		/// </summary>
		/// <returns>Returns a string containing all email addresses in the <c>AddressCollection</c>
		/// seperated by a comma.</returns>
		public string ToString(bool formatForHeaderUse)
		{
			string caddress = this.ToString();
			// For header use the line break is widened with a continuation character, so each
			// following address lands on a folded line.
			if (formatForHeaderUse)
				caddress = caddress.Replace(StringDecryptor.Decrypt("ᑶᑳ"), StringDecryptor.Decrypt("ᑶᑳᑲ"));
			return caddress;
		}

		/// <summary>
		/// Creates an <c>AddressCollection</c> object from a given set of email addresses.
		/// </summary>
		/// <param name="emailAddresses">Comma sepatated email address string.</param>
		/// <returns>Returns an <c>AddressCollection</c> object.</returns>
		public static AddressCollection Parse(string emailAddresses)
		{
			AddressCollection res = new AddressCollection();
			// Null or empty input gives an empty collection, not null.
			if (emailAddresses == null || emailAddresses.Length == 0)
				return res;

			string[] emails = MimeUtility.splitEmailAddresses(emailAddresses);
			Address adrs;
			foreach (string email in emails)
			{
				adrs = null;
				try
				{
					// Entries whose Address constructor throws are dropped silently, so the result
					// can be shorter than the split list.
					adrs = new Address(email);
					res.Add(adrs);
				}
				catch { }
			}
			return res;
		}
	}
}
