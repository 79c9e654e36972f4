#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoComponentInfoTarget
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_MAIN_ASIC = 1,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_POWER_ASIC = 2,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_AUDIO = 3,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_RF = 4,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_BT = 5,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_WLAN = 6,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_FM = 7,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_GPS = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_NCF = 9,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_TOUCH = 10,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_DISPLAY = 11,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_MAIN_CAMERA = 12,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_FRONT_CAMERA = 13,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_CAMERA_FLASH = 14,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_ACCELOMETER = 15,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_ALS = 16,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_BAROMETER = 17,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_GYROSCOPE = 18,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_MAGNETOMETER = 19,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_ID_PROXIMITY = 20,
	}
}

#pragma warning restore 1591
