using System;

using System.Xml;


namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Base class for number types having constant table (Unsigned 64-bit integer). Basically typed N=NUMBER form of CRTP's.
	/// http://en.wikipedia.org/wiki/Curiously_recurring_template_pattern every things starts from here..
	/// <code>
	///		abstract class NumberWithConstantTableUInt64 &lt;NUMBER, CONSTANT&gt;
	/// </code>
	///		where NUMBER is number type, and CONSTANT is a list of possible values, that may be checked from the xml.
	/// </summary>
	[Serializable]
	public abstract class NumberWithConstantTableUInt64 <NUMBER, CONSTANT>:NumberWithConstantTable<NUMBER, ulong, CONSTANT>
		where NUMBER: NumberWithConstantTable<NUMBER, ulong, CONSTANT>, new() where CONSTANT:struct {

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
		protected NumberWithConstantTableUInt64 ()
			:base() {}
		protected NumberWithConstantTableUInt64 (ulong value)
			:base( value) {}
		protected NumberWithConstantTableUInt64 (CONSTANT value)
			:base( value) {}
		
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
		protected NumberWithConstantTableUInt64 (MessageXml.MessageXmlContainer xml) {
			// Name is resolved through the virtual override while the constructor is still
			// running.
			base.SetValue( xml, this.Name);
		}
		/// <summary>
		/// Conversion from string to value.
		/// </summary>
		/// <param name="valueString">string value</param>
		/// <param name="fromBase">conversion base 2 = binary, 16 = hex...</param>
		/// <returns>typed value</returns>
		protected override ulong StringFormat2Value (string valueString, int fromBase)
		{
			// In base 10 a leading '-' throws; in base 16 up to 16 hex digits cover the full
			// range.
			return Convert.ToUInt64( valueString, fromBase);
		}
		protected override double GetDoubleValue(ulong value)
		{
			// Above 2^53 the conversion to double rounds, so ScaleValue can lose low bits.
			return value;
		}
	}
}
