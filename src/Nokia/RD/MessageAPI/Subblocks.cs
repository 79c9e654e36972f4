using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System;

using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
	/// <summary>
	///  Implementation of Subblocks
	/// </summary>
	[Serializable]
	public class Subblocks : ISubblocks
	{

		/// <summary>
		/// Search subblocks for a certain subblock.
		/// </summary>
		/// <param name="type">Subblock to search for</param>
		/// <param name="index">if multiple equal subblocks, select one by index</param>
		/// <returns>found subblock or null</returns>
		public ISubblock Get(Type type, int index)
		{
			// Matching uses the exact runtime type, so an instance of a subclass of the requested
			// type is not counted or returned.
			foreach(ISubblock subblock in subblocks)
			{
				if(subblock.GetType() == type)
				{
					// The index counts only the matches of this type, not positions in the whole
					// list; index 1 returns the second match.
					if(index == 0)
						return subblock;
					index--;
				}
			}
			// Null is returned both when no such type exists and when the index is past the last
			// match.
			return null;
		}
		
		/// <summary>
		/// Each root subblock in the XML is passed to Add in document order, so the base class
		/// throws here unless a derived class overrides Add.
		/// </summary>
		public void AddAll(MessageXmlContainer xml, IsiVersion version)
		{
			
			foreach(SubblockXml xmlSub in xml.Subblocks)
			{
				Add(xmlSub, version);
			}
		}
		
		/// <summary>
		/// Add new subblock according to type at xml file.
		/// </summary>
		/// <param name="xml">Xml message container to add</param>
		/// <param name="version">Version of the message</param>
		protected virtual void Add(SubblockXml xml, IsiVersion version)
		{
			// The base collection knows no concrete subblock types, so a derived class must
			// override this method to build them.
			throw new ArgumentException( "Subblocks not supported");
		}
		
		/// <summary>
		/// Search subblocks for a matching type and give occurance number.
		/// </summary>
		/// <param name="type">Subblock to search for</param>
		/// <returns>number of occurences</returns>
		public int GetCount(Type type)
		{
			// This uses the same exact-type test as Get, so Get(type, GetCount(type) - 1) is the
			// last match.
			int count = 0;
			foreach(ISubblock subblock in subblocks)
			{
				if(subblock.GetType() == type)
					count++;
			}
			return count;
		}
		
		public IEnumerator<ISubblock> GetEnumerator()
		{
			return subblocks.GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		public bool IsReadOnly
		{
			get { return false; }
		}

		
		public int Count
		{
			get { return subblocks.Count; }
		}

		/// <summary>
		/// Indexer will address x'th subblock.
		/// </summary>
		public ISubblock this[int index]
		{
			get { return subblocks[index]; }
			set { subblocks[index] = value; }
		}

		
		public int IndexOf(ISubblock item)
		{
			return subblocks.IndexOf(item);
		}
		
		public bool Contains(ISubblock item)
		{
			return subblocks.Contains(item);
		}
		
		protected void Add(ISubblock item)
		{
			subblocks.Add(item);
		}
		
		
		/// <summary>
		/// Write values in xml form. NOTE: Subblocks is base class and doesn't have Name.
		/// NOTE: An array can't have subblocks so no use to define the method here.
		/// </summary>
		/// <param name="node">parent node where field is added</param>
		public void ToXml(XmlNode node)
		{
			foreach(ISubblock subblock in subblocks)
			{
				// Null entries are skipped because the indexer setter can store null.
				if(subblock!=null)
				{
					subblock.ToSubblockXml(node);
				}
			}
		}


		private List<ISubblock> subblocks = new List<ISubblock>();
	}
}
