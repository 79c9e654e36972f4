using System;

using System.Xml;


namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Base class for number types having constant table (16-bit integer). Basically typed N=NUMBER form of CRTP's.
	/// http://en.wikipedia.org/wiki/Curiously_recurring_template_pattern every things starts from here..
	/// <code>
	///		abstract class NumberWithConstantTableInt16 &lt;NUMBER, CONSTANT&gt;
	/// </code>
	///		where NUMBER is number type, and CONSTANT is a list of possible values, that may be checked from the xml.
	/// </summary>
	[Serializable]
	public abstract class NumberWithConstantTableInt16 <NUMBER, CONSTANT>:NumberWithConstantTable<NUMBER, short, CONSTANT>
		where NUMBER: NumberWithConstantTable<NUMBER, short, CONSTANT>, new() where CONSTANT:struct {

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
		protected NumberWithConstantTableInt16 ()
			:base() {}
		protected NumberWithConstantTableInt16 (short value)
			:base( value) {}
		protected NumberWithConstantTableInt16 (CONSTANT value)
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
		protected NumberWithConstantTableInt16 (MessageXml.MessageXmlContainer xml) {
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
		protected override short StringFormat2Value (string valueString, int fromBase)
		{
			// In hex, four digits are read as two's complement, so "FFFF" gives -1; in base 10,
			// values outside the short range throw.
			return Convert.ToInt16( valueString, fromBase);
		}
		protected override double GetDoubleValue(short value)
		{
			// The value is widened without loss, and this is what ScaleValue multiplies by the
			// scale.
			return value;
		}
	}
}
