using System;
using System.Xml;
using System.Collections.Generic;

namespace Nokia.RD.MessageAPI.MessageXml {
	/// <summary>
	/// Class represents XML container element which may hold elements (Message, Subblock, Field etc)
	/// </summary>
	[Serializable]
	public abstract class MessageXmlContainer {
		
		/// <summary>
		/// XML data 
		/// </summary>
		protected XmlElement xmlElement;

		private List<SubblockXml> subblocks;

		/// <summary>
		/// XML container constructor
		/// </summary>
		/// <param name="xmlElement">XML element (data)</param>
		public MessageXmlContainer( XmlElement xmlElement) {
			if( xmlElement == null) throw new System.ArgumentNullException( "xmlElement");
			this.xmlElement = xmlElement;
		}

		/// <summary>
		/// Returns the name of the container
		/// </summary>
		public string Name
		{
			get { return GetMessageAttribute("Name"); }
		}

		/// <summary>
		/// Returns the text within the element's tags
		/// </summary>
		public string ItemText
		{
			get { return xmlElement.InnerText; }
		}

		/// <summary>
		/// Retruns all the elements named "Item"
		/// </summary>
		public XmlNodeList Items
		{
			get { return xmlElement.SelectNodes("Item"); }
		}

		/// <summary>
		/// Returns specified attribute
		/// </summary>
		/// <param name="attributeName">name of the attribute</param>
		/// <returns>specified attribute</returns>
		protected string GetMessageAttribute(string attributeName ) {
			XmlNode tempNode = xmlElement.SelectSingleNode( "attribute::" + attributeName );
			if ( tempNode != null ) {
				return tempNode.InnerText;
			}
			return null;			
		}

		/// <summary>
		/// Returns the value of the specified element named "Field"
		/// </summary>
		/// <param name="tagName">Name of the tag</param>
		/// <returns>specified field's value</returns>
		protected string GetSpecialField( string tagName ) {
            string retVal = null;
			// The search covers all descendants, so a tag nested in a child subblock can be found
			// before this element's own tag.
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::" +tagName );
			if ( tempNode != null ) {
                retVal = tempNode.InnerText;
			}
			return retVal;			
		}
		
		/// <summary>
		/// Returns the value of the specified element named "Field" (differs from above method that here it returns a valid "field" not just a "tag" )
		/// </summary>
		/// <param name="fieldName">Name of the field, same as the Name attribute</param>
		/// <returns>specified field's value</returns>
		public string Field( string fieldName ) {
			// The name is placed directly into the XPath, so a name containing an apostrophe
			// breaks the query. Only the first matching descendant is used.
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::Field[@Name='" + fieldName + "']" );
			if ( tempNode != null ) {
				if ( tempNode.FirstChild != null ) {
					// When the field has child elements, such as RawValue, the text of the first
					// child is returned instead of the whole inner text.
					return tempNode.FirstChild.InnerText;
				} else {
					return tempNode.InnerText;
				}
			}
			return null;			
		}
		
		/// <summary>
		/// Returns the value of the specified element named "Field", first trying to find RawValue inside in and then returns its value
		/// </summary>
		/// <param name="fieldName">Name of the field, same as the Name attribute</param>
		/// <returns>specified field's value</returns>
		/// <remarks>It is most probable that FieldRaw() is being used instead of Field().</remarks>
		public string FieldRaw( string fieldName ) {
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::Field[@Name='" + fieldName + "']" );
			if ( tempNode != null ) {
				XmlNode valueNode = tempNode.SelectSingleNode( "descendant::RawValue" );
				if ( valueNode != null ) {
					return valueNode.InnerText;
				}
				else {
					// A leading text node is returned alone, so the text of any child elements
					// after it is not added on.
					if ( tempNode.FirstChild != null && tempNode.FirstChild.NodeType == XmlNodeType.Text ) {
						return tempNode.FirstChild.Value;
					}
				}
				return tempNode.InnerText;
			}
			return null;			
		}

		/// <summary>
		/// Returns list of the same named fields
		/// </summary>
		/// <param name="fieldName">Name of the field, same with the Name attribute</param>
		/// <returns>list of the same named fields</returns>
		public List<string> Fields( string fieldName ) {
			XmlNodeList tempNodeList = xmlElement.SelectNodes( "descendant::Field[@Name='" + fieldName + "']" );
			List<string> retVal = new List<string>();
			foreach ( XmlNode tempNode in tempNodeList) {
				retVal.Add(tempNode.InnerText);
			}
			return retVal;
		}

		/// <summary>
		/// Returns list of elements under the specified element
		/// </summary>
		/// <param name="fieldName">Name of the element</param>
		/// <returns>list of the flag fields</returns>
		public List<string> Flags( string fieldName ) {
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::Field[@Name='" + fieldName + "']" );
			List<string> retVal = new List<string>();
			if ( tempNode != null ) {
				foreach ( XmlNode childNode in tempNode.ChildNodes) 
                    retVal.Add(childNode.InnerText);
			}
			return retVal;
		}

		private bool Contains( XmlNodeList subblockNodes, XmlNode node)
		{
			for( int i = 0; i < subblockNodes.Count; i++)
				if ( subblockNodes[ i].Equals( node)) return true;
			return false;
		}
		
		/// <summary>
		/// Traverses the XML Tree and find the children of the Subblocks
		/// </summary>
		/// <param name="subblockNodes">Subblocks</param>
		/// <returns>Subblock XMLs list</returns>
		private Dictionary<XmlNode, SubblockXml> BuildSubblockXmlTreeDictionairy(XmlNodeList subblockNodes)
		{
			Dictionary<XmlNode, SubblockXml> subblocksInTree = new Dictionary<XmlNode, SubblockXml>();
			XmlNode node;
			foreach( XmlNode item in subblockNodes)
			{
				node = item;
				// The node-to-wrapper map is filled completely first, so the second pass can look
				// up any parent; a cast that gives null is still stored.
				subblocksInTree.Add( node, new SubblockXml( node as XmlElement));
			}
			foreach( XmlNode item in subblockNodes)
			{
				node = item;
				// Only direct parent-child nesting between Subblock elements is linked; a subblock
				// wrapped in some other element is not attached to the outer one.
				if( Contains( subblockNodes, node.ParentNode))
				{
					if( subblocksInTree[ node.ParentNode].subblocks == null) 
						subblocksInTree[ node.ParentNode].subblocks = new List<SubblockXml>();
					subblocksInTree[ node.ParentNode].subblocks.Add( subblocksInTree[ node]);
				}
			}
			return subblocksInTree;
		}
		
		/// <summary>
		/// Traverses the XML Tree and find the roots of all the Subblock Branches
		/// </summary>
		/// <param name="subblockNodes">Subblocks</param>
		/// <returns>Subblock XMLs list</returns>
		private List<SubblockXml> GenerateSubblocks(XmlNodeList subblockNodes)
		{
			Dictionary<XmlNode, SubblockXml> subblocksInTree = BuildSubblockXmlTreeDictionairy( subblockNodes);
			List<SubblockXml> subblocks = new List<SubblockXml>();
			// Roots are only those subblocks whose parent element's name starts with IsiMessage or
			// PrivateIsiMessage; the rest appear only as children.
			foreach( XmlNode key in subblocksInTree.Keys)
				if( key.ParentNode.Name.StartsWith("IsiMessage") || key.ParentNode.Name.StartsWith("PrivateIsiMessage"))
					subblocks.Add( subblocksInTree[ key]);
			return subblocks;
		}

		/// <summary>
		/// Returns subblocks of the specified container element
		/// </summary>
		public List<SubblockXml> Subblocks
		{
			get
			{
				// The list is built once and cached, so later changes to the XML do not show up
				// here.
				if( subblocks == null)
				{ 
					XmlNodeList subblockNodes = xmlElement.SelectNodes( "descendant::Subblock");
					subblocks = GenerateSubblocks(subblockNodes); 
				}
				return subblocks;
			}
		}
		
		/// <summary>
		/// Searches and returns a specific Subblock
		/// </summary>
		/// <param name="name">Name of the Subblock</param>
		/// <returns>Subblock XML instance</returns>
		public SubblockXml Subblock( string name ) {
			// The search runs over the XML whether or not the Subblocks cache has been built.
			XmlNodeList tempNodeList = xmlElement.SelectNodes( "descendant::Subblock" );
			XmlNode subblockIdNode;
			foreach( XmlNode tempNode in tempNodeList ) {
				subblockIdNode = tempNode.SelectSingleNode( "SubblockId" );
				// The SubblockId child is assumed to exist, so a Subblock element without one
				// throws NullReferenceException here.
				if ( subblockIdNode.InnerText == name ) return new SubblockXml( tempNode as XmlElement ) ;
			}
			return null;
		}
		
		/// <summary>
		/// Searches and returns a specific Array
		/// </summary>
		/// <param name="fieldName">Name of the Array</param>
		/// <returns>Array XML instance</returns>
		public ArrayXml Array( string fieldName ) {
			// Only direct child Array elements are searched, unlike the descendant searches used
			// elsewhere.
			XmlNodeList tempNodeList = xmlElement.SelectNodes( "Array" );
			XmlNode arrayNameNode;
			XmlElement arrayElement;
			foreach( XmlNode tempNode in tempNodeList ) {
				arrayNameNode = tempNode.SelectSingleNode( "attribute::Name" );
				if ( arrayNameNode != null && arrayNameNode.InnerText == fieldName ) {
					arrayElement = tempNode as XmlElement;
					return new ArrayXml( tempNode as XmlElement );
				}
			}
			return null;
		}

		/// <summary>
		/// Return a trimmed structure xml so its arrays are usable.
		/// </summary>
		public StructXml StructItem( string structName ) {
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::Structure[@Name='" + structName + "']" );
			if ( tempNode != null ) {
				return new StructXml( tempNode as XmlElement );
			}
			// If no Structure has that name, a Subblock with the same name is used instead.
			return SubblockItem( structName);
		}
		
		/// <summary>
		/// Return a trimmed structure xml so its arrays are usable.
		/// </summary>
		public StructXml SubblockItem( string structName ) {
			XmlNode tempNode = xmlElement.SelectSingleNode( "descendant::Subblock[@Name='" + structName + "']" );
			if ( tempNode != null ) {
				return new StructXml( tempNode as XmlElement );
			}
			return null;
		}
	}
}
