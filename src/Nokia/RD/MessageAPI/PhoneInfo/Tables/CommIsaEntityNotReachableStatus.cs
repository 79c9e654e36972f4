#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>Status for entity.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum CommIsaEntityNotReachableStatus
	{
		
    	/// <summary>
		///<para>The receiver entity, does not exist in system.</para>
		/// </summary>
		COMM_ISA_ENTITY_NOT_AVAILABLE = 0,
		
		/// <summary>
		///<para>The receiver entity, has been closed down.</para>
		/// </summary>
		COMM_ISA_ENTITY_NOT_EXISTING = 1,
	}
}

#pragma warning restore 1591
