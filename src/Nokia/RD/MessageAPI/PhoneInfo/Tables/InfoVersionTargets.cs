#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoVersionTargets
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_MCUSW = 1,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_HW = 2,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_MODEM = 64,
	}
}

#pragma warning restore 1591
