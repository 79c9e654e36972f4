using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
	/// <summary>
	/// Base class for number types having constant table (Int, Long...). Basically typed N=NUMBER form of CRTP's.
	/// http://en.wikipedia.org/wiki/Curiously_recurring_template_pattern every things starts from here..
	/// <code>
	///		abstract class NumberWithConstantTable &lt;NUMBER, TYPE, CONSTANT&gt;
	/// </code>
	///		where NUMBER is number type and TYPE is C# basic type,
	///		and CONSTANT is a list of possible values, that may be checked from the xml.
	/// </summary>
	[Serializable]
	public abstract class NumberWithConstantTable <NUMBER, TYPE, CONSTANT>:Number<NUMBER, TYPE>
		where NUMBER: NumberWithConstantTable<NUMBER,TYPE,CONSTANT>, new() where TYPE:struct where CONSTANT:struct {

		///	<summary>
		///	Constructor
		///	</summary>
		///	<remarks>
		/// In general, Spread Sheet add-in (new tools) generates to compilation:
		///		<code>
		/// 			public NumberName() 
		/// 				: base( "NumberName") {
		/// 			}
		/// </code>
		/// it's also possible to add easier constructor (with multiple parameters or whatever):
		/// <code>
		/// 	public NumberName( some , params) 
		/// 		: this() {
		/// 		// Spread Sheet add-int generated method
		///			// parameters and so...
		/// 	}
		/// </code>
		/// </remarks>
		protected NumberWithConstantTable() { }
		
		///	<summary>
		///	Constructor
		///	</summary>
		///	<param name="value">Initial value of the basic data type</param>
		///	<remarks>
		/// In general, compiler generates following form
		/// <code>
		/// 	public NumberName() 
		/// 		: base( "NumberName") {
		/// 	}
		/// </code>
		/// it's also possible to add easier constructor (with multiple parameters or whatever):
		/// <code>
		/// 	public NumberName( some , params) 
		/// 		: this() {
		/// 		// compiler genereted method
		///			// parameters and so...
		/// 	}
		/// </code>
		/// </remarks>
		protected NumberWithConstantTable (TYPE value)
			: base(value) {
			// The base constructor has already set this value, so it is set twice and the limits
			// are checked twice.
			SetValue( value);
		}

		/// <summary>
		/// Constructor with known constants.
		/// </summary>
		/// <param name="value">constant value</param>
		protected NumberWithConstantTable (CONSTANT value) {
			// This constructor marks only the constant as set, with no numeric value, so Value
			// stays at its default.
			SetValue( value);
		}
		/// <summary>
		/// Set value. Validation of the values will occur here. Overriden from base class to allow reset.
		/// </summary>
		/// <param name="value">value of the object</param>
		/// <remarks>
		/// To preserve Liskov Substitution Principle this needs to be declared as override
		/// to prevent setting type value after constantable value. 
		/// http://en.wikipedia.org/wiki/Liskov_Substitution_Principle
		/// </remarks>
		public override void SetValue ( TYPE value) {
			base.SetValue(value);
			// A numeric assignment clears the constant flag, so only one of the two forms is ever
			// current.
			this.isConstantAssigned = false;
		}
		
		/// <summary>
		/// Set value with constant.
		/// </summary>
		/// <param name="value">Constant value</param>
		public void SetValue ( CONSTANT value) {
			this.constant = value;
			this.isConstantAssigned = true;
			// A constant assignment clears the numeric flag, so operator== against a TYPE value is
			// false until a number is set again.
			this.isValueAssigned = false;
		}
		/// <summary>
		/// Set value as item value from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml message field container to set value</param>
		public override void SetItemValue(MessageXmlContainer xml) {
			string cons = xml.Field( Name );
			if( cons == null)
				cons = xml.ItemText;

			// Text that starts with a digit or contains '-' is treated as a number rather than a
			// constant name. Field returns null for a missing field, and the item text is then
			// used; empty or missing text is passed to numeric parsing.
			bool isFieldName = !string.IsNullOrEmpty( cons ) && !Char.IsNumber( cons , 0 );
			if( isFieldName) isFieldName = !cons.Contains("-");
			if ( isFieldName ) {
				try {
					// Enum.Parse also accepts comma-separated names and is case-sensitive; any
					// failure falls back to numeric parsing below.
					SetValue( (CONSTANT) Enum.Parse ( typeof( CONSTANT ) , cons ) );
				}
				catch ( Exception ) {
					isFieldName = false;
				}
			}
			if( !isFieldName )
				base.SetItemValue( xml );
		}
		/// <summary>
		/// Set value from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml message container to set value</param>
		/// <param name="fieldName">specific name of the field at the xml file</param>
		public override void SetValue( MessageXmlContainer xml, string fieldName) {
			// Here Field is used instead of FieldRaw, so the constant name is read from the
			// element text rather than from RawValue.
			string valueString = xml.Field( fieldName);
			
			bool isFieldName = !string.IsNullOrEmpty( valueString) && !Char.IsNumber( valueString , 0 );
			if( isFieldName) isFieldName = !valueString.Contains("-");
			if ( isFieldName ) {
				try {
						SetValue ((CONSTANT) Enum.Parse( typeof(CONSTANT), valueString));
				}
				catch ( Exception ) {
					isFieldName = false;
				}
			}

			//eat the input only if it was not a "field name"
			if ( !isFieldName ) {
				// The base reads the value again with FieldRaw, so a RawValue child takes priority
				// for numeric input.
				base.SetValue( xml, fieldName);
			}
		}


		/// <summary>
		/// Comparison operator constantTable == CONSTANT
		/// </summary>
		/// <param name="left">Left side of the operator</param>
		/// <param name="right">Right side of the operator</param>
		public static bool operator== ( NumberWithConstantTable<NUMBER, TYPE, CONSTANT> left, CONSTANT right) {
			// This is false unless a constant, rather than a number, was the last thing set.
			return left.isConstantAssigned && left.constant.Equals(right);
		}
		/// <summary>
		/// Comparison operation constantTable != CONSTANT
		/// </summary>
		/// <param name="left">Left side of the operator</param>
		/// <param name="right">Right side of the operator</param>
		public static bool operator!= ( NumberWithConstantTable<NUMBER,TYPE,CONSTANT> left, CONSTANT right) {
			return !left.isConstantAssigned || !left.constant.Equals(right);
		}

		/// <summary>
		/// Return an object from a formatted value.
		/// </summary>
		/// <value>Constant or numerical value.</value>
		public override string FormattedValue {
			get
			{
				if ( isConstantAssigned ) {
					return constant.ToString();
				}

				return base.FormattedValue;
			}
		}

		/// <summary>
		/// Convert to strings
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString() {
			if ( isConstantAssigned ) {
				return constant.ToString();
			}
			
			return base.ToString();
		}

		/// <summary>
		/// Write values in xml form with label and decimal value.
		/// </summary>
		/// <param name="node">parent node where field is added</param>
		/// <param name="tagName">XML tag name for it</param>
		/// <param name="addRawValue">tag includes also raw value. NOT used here.</param>
		protected internal override void ToXml( XmlNode node, string tagName, bool addRawValue)
		{
			// addRawValue is ignored here, so fields that use constant tables never write a
			// RawValue.
			if ( this.isValueAssigned || this.isConstantAssigned ) {
				// Create tag for the parameter				
				XmlElement me = CreateFieldXmlElement( node, tagName);
				
				me.AppendChild( node.OwnerDocument.CreateTextNode( FormattedValue));
			}
		}

		private CONSTANT constant;
		private bool isConstantAssigned = false;
	}
}
