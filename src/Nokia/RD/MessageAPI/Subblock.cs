using System.Xml;

using System;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Class for subblock handling. In general, they are similar as basic types with primitive names and so.
	/// </summary>
	[Serializable]
	public abstract class Subblock<SUBBLOCK_ID_TYPE, SUBBLOCK_IDS> : ISubblock where SUBBLOCK_ID_TYPE: struct where SUBBLOCK_IDS: struct {

		/// <summary>
		/// Subblock's Id as a subblock number and name.
		/// </summary>
		[Serializable]
		public class IdField: NumberWithConstantTable<IdField, SUBBLOCK_ID_TYPE, SUBBLOCK_IDS> {
			/// <summary>
			/// Create subblock id field.
			/// </summary>
			public IdField() {}						
			/// <summary>
			/// Create subblock id field.
			/// </summary>
			public IdField( SUBBLOCK_ID_TYPE subblockId): base( subblockId) {}
			/// <summary>
			/// Create subblock id field.
			/// </summary>
			public IdField( SUBBLOCK_IDS subblockId): base( subblockId) {}
			/// <summary>
			/// One of the basic types.
			/// </summary>
			public override string Name {
				// This fixed name stands in for the field's own name, so every subblock id field
				// writes and reports the same label.
				get { return "Subblock id";}
			}
			/// <summary>
			/// Create subblock id field.
			/// </summary>
			public static implicit operator IdField( SUBBLOCK_ID_TYPE subblockId ) {
				return new IdField( subblockId);
			}
			/// <summary>
			/// Create subblock id field.
			/// </summary>
			public static implicit operator IdField( SUBBLOCK_IDS subblockId ) {
				return new IdField( subblockId);
			}
		}

		///	<summary>
		///	Constructor
		///	</summary>
		///	<param name="id">Id of the subblock</param>
		///	<remarks>
		/// In general, compiler generates following form:
		/// <code>
		/// 	public SubblockName() 
		/// 		: base( 123) {
		///
		/// 	}
		/// </code>
		/// it's also possible to add easier constructor (with multiple parameters or whatever):
		/// <code>
		/// 	public SubblockName( params) 
		/// 		: this() {
		/// 		// compiler genereted method
		///			// parameters and so...
		/// 	}
		/// </code>
		/// </remarks>
		protected Subblock( SUBBLOCK_IDS id) {
			this.id = id;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">Id of the subblock</param>
		/// <param name="xmlSub">Subblock's xml</param>
		///	<remarks>
		/// In general, compiler generates following form:
		/// <code>
		/// 	public SubblockName() 
		/// 		: base( 123) {
		///
		/// 	}
		/// </code>
		/// it's also possible to add easier constructor (with multiple parameters or whatever):
		/// <code>
		/// 	public SubblockName( params) 
		/// 		: this() {
		/// 		// compiler genereted method
		///			// parameters and so...
		/// 	}
		/// </code>
		/// </remarks>
		protected Subblock( SUBBLOCK_IDS id, SubblockXml xmlSub) {
			// The xml argument is not read here, so values from it must be applied by the derived
			// class, for example through SetValue.
			this.id = id;
		}

		/// <summary>
		/// Return subblock's Id
		/// </summary>
		public IdField Id {
			get { return id; }
		}

		/// <summary>
		/// Name of the subblock.
		/// </summary>
		public string Name {
			// The name comes from the id field's ToString, which gives the constant's name when
			// the id was set as a constant.
			get { return id.ToString(); }
		}

		/// <summary>
		/// Check if subblock is structure.
		/// </summary>
		public virtual bool IsStructure {
			get { return false; }
		}

		/// <summary>
		/// Write data into XML node as fields.
		/// </summary>
		/// <param name="node">Parent node</param>
		public virtual void CreateXmlFields( XmlNode node) {}

		/// <summary>
		/// Override from base class (not used in this case).
		/// </summary>
		/// <param name="node">parent node where field is added</param>
		public void ToXml(XmlNode node)
		{
			ToSubblockXml(node);
		}

		/// <summary>
		/// Write data into XML node as subblock.
		/// </summary>
		/// <param name="node">Parent node</param>
		public void ToSubblockXml(XmlNode node)
		{
			// Create subblock tag
			XmlElement me = node.OwnerDocument.CreateElement("Subblock");
			// The element is attached to the parent before its attributes and children are added,
			// so document order follows call order.
			node.AppendChild(me);

			XmlAttribute nameAttrib = node.OwnerDocument.CreateAttribute("Name");
			nameAttrib.Value = Name;
			me.Attributes.Append(nameAttrib);

			// and add parameters
			Id.ToXml( me, "SubblockId", false);
			// Derived classes add their own fields after the id through this hook, so the id
			// always comes first.
			CreateXmlFields( me);
		}

		/// <summary>
		/// Set value(s) for the subblock from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml structure container to set values</param>
		public virtual void SetValue( StructXml xml) {
			// A default-constructed version is used when the caller gives none.
			SetValue( xml, new IsiVersion());
		}

		/// <summary>
		/// Set value(s) for the subblock from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml structure container to set values</param>
		/// <param name="version">Version of the message</param>
		public virtual void SetValue( StructXml xml, IsiVersion version) {
			throw new NotImplementedException( "SetValue version at subblock");
		}
		/// <summary>
		/// Set value as item value from the subblock specific xml file.
		/// </summary>
		/// <param name="xml">Xml subblock container to set values</param>
		public virtual void SetItemValue(MessageXmlContainer xml) {
			throw new NotImplementedException( "SetItemValue at subblock");
		}

		private readonly IdField id;
	}
}
