using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;
using Nokia.RD.MessageAPI.Base;

namespace Nokia.RD.MessageAPI
{
	/// <summary>
	/// Base class for number types (Int, Long...). Basically typed N=NUMBER form of CRTP's.
	/// http://en.wikipedia.org/wiki/Curiously_recurring_template_pattern every things starts from here..
	/// <code>
	///		abstract class Number&lt;NUMBER, TYPE&gt;
	/// </code>
	///		where NUMBER is number type and TYPE is C# basic type e.g. int.
	/// </summary>
	[Serializable]
	public abstract class Number<NUMBER,TYPE>: INumber<TYPE> 
		where NUMBER:Number<NUMBER,TYPE>, new() where TYPE:struct {
    ///	<summary>
    /// Property creates name for the class.
    ///	</summary>
		/// <value>
		/// Returns name of the object.
		/// </value>
		/// <remarks>
		/// In general, compiler generates following form
		///	<code>
		/// 		public Name1()
		///				<para/>
		///				base("Name1")
		///			{}
		/// </code>
		/// The compiler generates this function because it is so simple but Two lines of code yet.
    /// <para/>
    /// To generate automatically this function into Visual Studio look Generate Typebook Code document.
    /// Without it this function has to be made manually.
		/// </remarks>
		public abstract string Name 
		{
		  get;
		}

		///	<summary>
		///	Constructor
		///	</summary>
		///	<param name="value">Initial value of the basic data type</param>
		///	<remarks>
		/// In general, Spread Sheet add-in (new tools) generates to compilation:
		/// <code>
		/// 	public NumberName() 
		/// 		: base( "NumberName") {
		/// 	}
		/// </code>
		/// it's also possible to add easier constructor (with multiple parameters or whatever):
		/// <code>
		/// 	public NumberName( some , params) 
		/// 		: this() {
		/// 		// Spread Sheet add-int generated method
		///			Value = some; // or set min &amp; max.
		/// 	}
		/// </code>
		/// </remarks>
		protected Number() { 
		}
		protected Number(TYPE value) {
			// Setting the value in the constructor runs the limit checks, but Min and Max are
			// usually still unassigned here, so only LimitCheck applies.
			SetValue(value);
		}

		private double scale = 0;
		protected double Scale
		{
			get
			{
				return scale;
			}
			set
			{
				// Zero is stored as 1.0 so that a scale of zero never wipes out ScaleValue.
				if(value!=0)
				{
					scale = value;
				}
				else
				{
					scale = 1.0;
				}
			}
		}

		public double ScaleValue
		{
			get
			{

				// The field starts at 0 when Scale was never set, so it is treated as 1.0 on first
				// read.
				if(scale == 0)
					scale = 1.0;
				// scaling done here because spreadsheet files may contain scale values e.g. 10e-1 for 0-10 range.
				return GetDoubleValue(this.Value) * scale;
			}
			set
			{
				// Setting ScaleValue derives the factor from the current value; a value of 0 makes
				// the factor infinite or NaN. The base GetDoubleValue returns 1.0, so there the
				// scale simply becomes the given value.
				scale = value / GetDoubleValue( this.Value);
			}
		}

		/// <summary>
		/// Virtual method to be overridden. Returns value as scalable double.
		/// </summary>
		/// <returns>double</returns>
		protected virtual double GetDoubleValue( TYPE value)
		{
			// Derived number types override this to return the real value; the base always returns
			// 1.0.
			return 1.0;
		}

		/// <summary>
		/// Value of the object.
		/// </summary>
		public TYPE Value {
			get { return value; }
			set { SetValue( value); }
		}
		
		protected TYPE Min {
			get { return min; }
			// Assigning Min or Max switches on its check, and nothing here switches it off again.
			set { min = value; isMinAssigned = true;}
		}
		
		protected TYPE Max {
			get { return max; }
			set { max = value; isMaxAssigned = true;}
		}

		/// <summary>
		/// Set value from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml message container to set value</param>
		/// <param name="fieldName">specific name of the field at the xml file</param>
		public virtual void SetValue( MessageXmlContainer xml, string fieldName) {
			// FieldRaw prefers a RawValue child, so a value written with a raw hex copy is read
			// back from the hex.
			string valueString = xml.FieldRaw( fieldName);
			// handling values only if data is avaibale
			if( valueString != null) {
				TYPE data = String2Value( valueString);
				SetValue( data);
			} 
		}
		/// <summary>
		/// Set value as item value from the message specific xml file.
		/// </summary>
		/// <param name="xml">Xml message field container to set value</param>
		public virtual void SetItemValue(MessageXmlContainer xml) {
			// The field is looked up by this object's own Name, not by a name the caller passes
			// in.
			string valueString = xml.FieldRaw( Name);
			// If name isn't defined, item text is used.
			if( valueString == null)
				valueString = xml.ItemText;

			// An empty or missing item text reaches the parser as is and fails there, wrapped in
			// the conversion exception.
			TYPE data = String2Value( valueString);
			SetValue( data);
		}

		protected virtual bool LimitCheck()
		{
			return true;
		}
		
		/// <summary>
		/// Set value. Validation of the values will occure here.
		/// </summary>
		/// <param name="value">value of the object</param>
		// DON'T MAKE NEW KINDS OF OVERLOADED VIRTUAL METHODS AS THIS ONE. THERE MAY BE POSSIBILITY
		// TO USE OTHER DATA TYPES (TYPE) AND SETTER MAY NOT REALLY WORK.
		public virtual void SetValue( TYPE value) {
			// When LimitCheck returns false the value is stored with no min or max check.
			if(LimitCheck())
			{
				if(isMaxAssigned) {
					// Despite the name, LessThanMax must return true when the input equals the
					// maximum.
					if(!LessThanMax( value))
					{
						throw new MessageApiExceptions.ValueBeyondMaxException(Name, value.ToString(), max.ToString());
					}
				}
				if(isMinAssigned) {
					if(!GreaterThanMin( value))
					{
						throw new MessageApiExceptions.ValueBelowMinException(Name, value.ToString(), min.ToString());
					}
				}
			}
			// The value is stored only after both checks pass, so a throw leaves the previous
			// value in place.
			this.value = value;
			isValueAssigned = true;
		}

		public static bool operator== ( Number<NUMBER,TYPE> left, TYPE right) {
			// An unassigned number never equals anything, not even default(TYPE), and left must
			// not be null.
			return left.isValueAssigned && left.Value.Equals(right);
		}

		public static bool operator!=( Number<NUMBER,TYPE> left, TYPE right) {
			return !left.isValueAssigned || !left.Value.Equals(right);
		}

		protected XmlElement CreateFieldXmlElement( XmlNode node, string tagName) {
			XmlElement me = null;
			// A null tag name gives a generic Field element carrying a Name attribute, which is
			// the form Field and FieldRaw look up when reading.
			if (tagName == null){
					me = node.OwnerDocument.CreateElement("Field");
					
					XmlAttribute nameAttrib = node.OwnerDocument.CreateAttribute("Name");
					nameAttrib.Value = Name;
					me.Attributes.Append(nameAttrib);
			}else{
				me = node.OwnerDocument.CreateElement(tagName);
			}
			node.AppendChild(me);

			return me;
		}
		/// <summary>
		/// Write values in xml form.
		/// </summary>
		/// <param name="node">parent node where field is added</param>
		public virtual void ToXml( XmlNode node) {
			ToXml( node, null, false);
		}
		/// <summary>
		/// Write values in xml form with label and decimal value.
		/// </summary>
		/// <param name="node">parent node where field is added</param>
		/// <param name="tagName">XML tag name for it</param>
		/// <param name="addRawValue">tag includes also raw value</param>
		protected internal virtual void ToXml( XmlNode node, string tagName, bool addRawValue) {
			// Nothing is written for an unassigned value, so a later read leaves that field at its
			// default.
			if( isValueAssigned) {
				// Create tag for the parameter
				XmlElement me = CreateFieldXmlElement( node, tagName);
				Debug.Assert( me != null);
				
				me.AppendChild(node.OwnerDocument.CreateTextNode( FormattedValue)); 

				if( addRawValue) {
					CreateRawValueXmlElement( me);
				}
			}
		}
		/// <summary>
		/// Add RawValue element created in ToXml method
		/// </summary>
		/// <param name="node">parent element where field is added</param>
		private XmlElement CreateRawValueXmlElement(XmlNode node) {
			XmlElement me = node.OwnerDocument.CreateElement("RawValue");
			me.AppendChild( node.OwnerDocument.CreateTextNode( ToHexadecimal()));
			node.AppendChild( me);
			return me;
		}
		
		/// <summary>
		/// Virtual method. When determining maximum value it might be easier to determine it 
		/// with relational operator.
		/// </summary>
		/// <param name="input">value to test</param>
		/// <returns>True if input is smaller or equal than maximum, false otherwise</returns>
		protected virtual bool LessThanMax( TYPE input) {
			return true;
		}
		
		
		/// <summary>
		/// Virtual method. When determining minimum value it might be easier to determine it 
		/// with relational operator.
		/// </summary>
		/// <param name="input">value to test</param>
		/// <returns>True if input is larger or equal than minimum, false otherwise</returns>
		protected virtual bool GreaterThanMin( TYPE input) {
			return true;
		}
		
		/// <summary>
		/// Conversion from string to typed value
		/// </summary>
		/// <param name="s">string</param>
		/// <param name="fromBase">convert number from hex, dec or binary format</param>
		/// <returns>number type as return type</returns>
		protected virtual TYPE StringFormat2Value( string s, int fromBase) {
			return default( TYPE);
		}

		private static string TrimNumberString(string numberString, int startIndex) {
			// The number stops at the first space or line break after the prefix; tabs are not
			// treated as separators.
			int endPoint = numberString.IndexOfAny( new char[] { ' ', '\n', '\r'}, startIndex);
			if( endPoint < startIndex)
				return numberString.Substring( startIndex);
			return numberString.Substring( startIndex, endPoint - startIndex);
		}

		/// <summary>
		/// Conversion from string to typed value
		/// </summary>
		/// <param name="valueString">string</param>
		/// <returns>number type as return type</returns>
		private TYPE String2Value(string valueString) {
			int i = 0;
			int fromBase;

			// A "0x" anywhere in the string selects hex and drops everything before it, so "
			// 0x1F" parses as 1F in base 16.
			int startBase = valueString.IndexOf("0x");
			if(startBase >= 0) {
				i = startBase + 2;
				fromBase = 16;
			} else {
				// Any "b" selects binary, as in "b0101" written by ToBinary, but hex digits are
				// checked for first, so a hex text like "0xAB" stays hex.
				int startBase2 = valueString.IndexOf("b");
				if(startBase2 >= 0) {
					i = startBase2 + 1;
					fromBase = 2;
				} else
					fromBase = 10;
			}

			string tempStr = TrimNumberString(valueString, i);
			try {
				return StringFormat2Value( tempStr, fromBase);
			} catch( Exception ex) {
				string s = "("+Name+") ";
				if( tempStr != null && tempStr.Length > 1)
					s = s + "<*Convert <"+tempStr+"> 0=("+tempStr[0]+") last=("+tempStr[tempStr.Length-1]+") len="+tempStr.Length+" *>";
				else
					s = s + "<***Convert <"+tempStr+"> *>";
				// The message shows the trimmed text along with its first and last characters and
				// its length, so hidden whitespace or stray characters can be seen.
				Exception exceptionPossiblyRebuilt = new Exception(s, ex);
				// This is obviously quite meaningless, but we do it to help catch bugs in
				// Number<X,Y> usage, wherein the derived class has a messed up implementation of
				// the StringFormat2Value() method, causing it to infinitely recurse.
				throw exceptionPossiblyRebuilt;
			}
		}

		
		private TYPE value;
		private TYPE min;
		private TYPE max;
		protected bool isValueAssigned = false;
		private bool isMinAssigned = false;
		private bool isMaxAssigned = false;

		/// <summary>
		/// Return an object from a formatted value.
		/// </summary>
		/// <value></value>
		public virtual string FormattedValue {
			get { return value.ToString(); }
		}

		/// <summary>
		/// Convert value to hexadecimal hexadecimal.
		/// </summary>
		/// <returns>Hexadecimal value as a string.</returns>
		protected string ToHexadecimal()
		{
			object tmp = value;
			// need this so that we whole 255 on 1 byte, not -1)
			
			if (tmp is sbyte) {
				// The X2, X4, X8 and X16 formats print the two's-complement bits of signed values
				// at full width, so an sbyte of -1 becomes "0xFF".
				return   "0x"+((sbyte)tmp).ToString("X2");
			} else
			if (tmp is byte) {
				return "0x"+((byte)tmp).ToString("X2");
			} else
			if (tmp is short) {
				return "0x"+((short)tmp).ToString("X4");
			} else
			if (tmp is ushort) {
				return "0x"+((ushort)tmp).ToString("X4");
			} else
			if (tmp is int) {
				return "0x"+((int)tmp).ToString("X8");
			} else
			if (tmp is uint) {
				return "0x"+((uint)tmp).ToString("X8");
			} else
			if (tmp is long) {
				return "0x"+((long)tmp).ToString("X16");
			} else
			if (tmp is ulong) {
				return "0x"+((ulong)tmp).ToString("X16");
			}
			else {
				Debug.Fail("Can't format non-integral number type to hexadecimal.");
				return value.ToString();
			}
		}

		private string ToBinary(ulong value, uint digits)
		{
			string binary = "";
			// Bits are taken from the lowest one upward and prepended, so a value of 5 with 8
			// digits gives "b00000101".
			for (int i = 0; i < digits; i++)
			{
				if((value & 1L) == 1L)
					binary = "1" + binary;
				else
					binary = "0" + binary;
				value = value / 2;
			}
			return "b" + binary;
		}

		/// <summary>
		/// Convert value to binary value as a string.
		/// </summary>
		/// <returns>Binary value as a string.</returns>
		protected string ToBinary()
		{
			object tmp = value;
			if (tmp is sbyte) {
				sbyte val = (sbyte) tmp;
				// A negative sbyte is sign-extended to 64 bits first, but only the low 8 digits
				// are printed, so -1 gives "b11111111".
				return ToBinary( (ulong) val, 8);
			} else
			if (tmp is byte) {
				byte val = (byte) tmp;
				return ToBinary( (ulong) val, 8);
			} else
			if (tmp is short) {
				short val = (short) tmp;
				return ToBinary( (ulong) val, 16);
			} else
			if (tmp is ushort) {
				ushort val = (ushort) tmp;
				return ToBinary( (ulong) val, 16);
			} else
			if (tmp is int) {
				int val = (int) tmp;
				return ToBinary( (ulong) val, 32);
			} else
			if (tmp is uint) {
				uint val = (uint) tmp;
				return ToBinary( (ulong) val, 32);
			} else
			if (tmp is long) {
				long val = (long) tmp;
				return ToBinary( (ulong) val, 64);
			} else
			if (tmp is ulong) {
				ulong val = (ulong) tmp;
				return ToBinary( (ulong) val, 64);
			} else
			{
				Debug.Fail("Can't format non-integral number type to binary.");
				return value.ToString();
			}
		}

		/// <summary>
		/// Convert value to Character value.
		/// </summary>
		/// <returns>Character value as a string.</returns>
		protected string ToCharacter()
		{
			char character = '0';
			bool convertable = false;

			object tmp = value;
			if (tmp is sbyte) {
				sbyte val = (sbyte) tmp;
				// A signed value is converted straight to a char, so a negative sbyte maps to a
				// code point near the top of the range.
				character = (char) val;
				convertable = true;
			} else
			if (tmp is byte) {
				byte val = (byte) tmp;
				character = (char) val;
				convertable = true;
			} else
			if (tmp is short) {
				short val = (short) tmp;
				character = (char) val;
				convertable = true;
			} else
			if (tmp is ushort) {
				ushort val = (ushort) tmp;
				character = (char) val;
				convertable = true;
			} else if (tmp is char) {
				return value.ToString();
			}

			if (convertable) {
				return new string(character, 1);
			} else {
				Debug.Fail("Can't format non-integral or 32/64 bit number type to character.");
				return value.ToString();
			}

		}

		private string ToQ(double value, int Q) {
			// Q counts fraction bits; for example, 384 with Q 8 is 384 / 256 = 1.5.
			double div = Math.Pow(2.0, Q);
			double valueQ = value / div;
			// The en-US culture always gives '.' as the decimal separator, whatever the machine's
			// culture is.
			return valueQ.ToString(CultureInfo.CreateSpecificCulture("en-US"));
		}
		

		/// <summary>
		/// Convert value to Q form (0 &lt; Q &lt; 65).
		/// </summary>
		/// <param name="Q">a number between 0 and 65</param>
		/// <returns>Floating point value as a string.</returns>
		protected string ToQ(int Q)
		{
			// Only Q from 1 to 64 is accepted; any other Q returns the plain value.
			if (0 < Q && Q < 65) {
				object tmp = value;
				if (tmp is sbyte) {
					sbyte val = (sbyte) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is byte) {
					byte val = (byte) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is short) {
					short val = (short) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is ushort) {
					ushort val = (ushort) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is int) {
					int val = (int) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is uint) {
					uint val = (uint) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is long) {
					long val = (long) tmp;
					return ToQ((double)val, Q);
				} else
				if (tmp is ulong) {
					ulong val = (ulong) tmp;
					return ToQ((double)val, Q);
				} else
				{
					Debug.Fail("Can't format non-integral number type to Q value.");
					return value.ToString();
				}
			}
			else {
				Debug.Fail("Can't format format number to Q value. Invalid Q: " + Q + ".");
				return value.ToString();
			}
		}
	}
}
