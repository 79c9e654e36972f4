using System;

using System.Xml;


namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Base class for number types having constant table (signed char (8bit)). Basically typed N=NUMBER form of CRTP's.
	/// http://en.wikipedia.org/wiki/Curiously_recurring_template_pattern every things starts from here..
	/// <code>
	///		abstract class NumberWithConstantTableSByte &lt;NUMBER, CONSTANT&gt;
	/// </code>
	///		where NUMBER is number type, and CONSTANT is a list of possible values, that may be checked from the xml.
	/// </summary>
	[Serializable]
	public abstract class NumberWithConstantTableSByte <NUMBER, CONSTANT>:NumberWithConstantTable<NUMBER, sbyte, CONSTANT>
		where NUMBER: NumberWithConstantTable<NUMBER, sbyte, CONSTANT>, new() where CONSTANT:struct {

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
		protected NumberWithConstantTableSByte ()
			:base() {}
		protected NumberWithConstantTableSByte (sbyte value)
			:base( value) {}
		
		///	<summary>
		///	Constructor
		///	</summary>
		///	<param name="value">Initial constant value</param>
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
		protected NumberWithConstantTableSByte (CONSTANT value) 	
			: base(value) {}
		
		/// <summary>
		/// Constructor with an xml message container. Init call to SetValue() is automatically made.
		/// </summary>
		/// <param name="xml">Xml message container to set value</param>
		/// <remarks>
		/// In general, compiler generates following form
		/// <code>
		/// 		public NumberName( xml) 
		/// 			: this() {
		/// 			SetValue( xml, "NumberName");
		/// 		}
		/// </code>
		/// </remarks>
		protected NumberWithConstantTableSByte (MessageXml.MessageXmlContainer xml) {
			// Name is a virtual call made from inside the constructor, so the derived override
			// runs before the derived constructor body.
			base.SetValue( xml, this.Name);
		}
		/// <summary>
		/// Conversion from string to value.
		/// </summary>
		/// <param name="valueString">string value</param>
		/// <param name="fromBase">conversion base 2 = binary, 16 = hex...</param>
		/// <returns>typed value</returns>
		protected override sbyte StringFormat2Value (string valueString, int fromBase)
		{
			// In base 2 or 16, Convert accepts up to 8 digits and reads them as two's complement,
			// so "FF" gives -1; in base 10, values outside -128 to 127 throw OverflowException.
			return Convert.ToSByte( valueString, fromBase);
		}
		protected override double GetDoubleValue(sbyte value)
		{
			// The value is widened without loss, and this is what ScaleValue multiplies by the
			// scale.
			return value;
		}
	}
}
