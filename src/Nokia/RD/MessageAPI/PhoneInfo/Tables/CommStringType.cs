#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>The type of the string, UTF-16.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum CommStringType
	{
		
    	/// <summary>
		///<para>UCS1/ASCII proper subset string.</para>
		/// </summary>
		COMM_STRING_ASCII = 0,
		
		/// <summary>
		///<para>
		/// UTF-16 source string with surrogate pairs for non-BMP chars or pure symbian
		/// source with UCS2 only.
		/// </para>
		/// </summary>
		COMM_STRING_UNICODE = 1,
	}
}

#pragma warning restore 1591
