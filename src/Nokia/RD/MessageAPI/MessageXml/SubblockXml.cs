using System.Xml;

namespace Nokia.RD.MessageAPI.MessageXml {
	/// <summary>
	/// A specific XML container created for handling subblocks
	/// </summary>
	public class SubblockXml : MessageXmlContainer {

		/// <summary>
		/// XML container constructor
		/// </summary>
		/// <param name="xmlElement">XML element (data)</param>
		internal SubblockXml(XmlElement xmlElement) : base(xmlElement) {}

		/// <summary>
		/// Returns Id of the Subblock
		/// </summary>
		public string SubblockId
		{
			// The value is the text of the first SubblockId descendant, whatever its depth.
			get { return GetSpecialField( "SubblockId" ); }
		}
	}
}
