#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>Status</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoOkFailNonum
	{
		
    	/// <summary>
		///<para>Operation successful.</para>
		/// </summary>
		INFO_OK = 0,
		
		/// <summary>
		///<para>Operation unsuccessful.</para>
		/// </summary>
		INFO_FAIL = 1,
		
		/// <summary>
		///<para>Operation threw exception, no number.</para>
		/// </summary>
		INFO_NO_NUMBER = 2,
	}
}

#pragma warning restore 1591
