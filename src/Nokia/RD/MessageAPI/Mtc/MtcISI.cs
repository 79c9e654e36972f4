using System;
using Nokia.RD.MessageAPI;


namespace Nokia.RD.MessageAPI.Mtc
{

	// ***** RESOURCE COLLECTION *****

	/// <summary>
	/// ThisResource holds the identifying information of this resource.
	/// </summary>

	internal class ThisResource
	{
		// the "key" that identifies this resource (version independent)
		internal static byte resourceId = 21;

		// the "key" that identifies the version of this Resource
		private static string versionId = "001.000";
	}

	/// <summary>
	/// MtcResource gives access to the settings and the identifier of this resource.
	/// </summary>
    public class MtcResource
    {
		/// <summary>
		/// This flag is static, so one value holds for the whole application domain rather than for
		/// each message or each caller. It starts as false, which is the default that the property
		/// documentation describes, so out-of-range values found while parsing do not raise
		/// exceptions until some code sets the flag to true.
		/// </summary>
		private static bool canThrowValueOutOfRangeException = false;

		/// <summary>
		/// By default no exceptions can be thrown when parsing messages
		/// and finding type mismatches or other values which are out-of-range.
		/// This value needs to be set to 'true' if such exceptions should be throw and
		/// the client code can handle them.
		/// </summary>
		public static bool CanThrowValueOutOfRangeException
		{
			// The getter returns the stored flag as it is, with no other state or check involved,
			// so it always reflects the last value assigned. Before any assignment it returns
			// false.
			get { return canThrowValueOutOfRangeException; }
			// Any caller can change this setting at any time, and the new value takes effect at
			// once for every other caller in the application domain, including code that did not
			// set it. Nothing here synchronises access, so when one thread changes the flag while
			// another thread is parsing, the parsing thread may follow either the old value or the
			// new one. Code that sets the flag to true for its own needs therefore also changes
			// how out-of-range values are handled in unrelated code that reads this property.
			set { canThrowValueOutOfRangeException = value; }
		}

		/// <summary>
		/// ResourceId returns the version independent identifier for this resource
		/// </summary>
		public static byte ResourceId
		{
			// The value is read from ThisResource on every call rather than copied here, so code
			// in this assembly that assigns ThisResource.resourceId changes what every caller sees
			// from then on. The field is a byte, so any identifier stored there stays within 0 to
			// 255, and the current value of 21 fits that range. This property has no setter, so
			// code outside the assembly can read the identifier but never replace it.
			get { return ThisResource.resourceId; }
		}
    }

	// Messages
	[Serializable()]
	public enum MessageIds
	{
		/// <summary>
		/// Power off request message
		/// </summary>
		MTC_POWER_OFF_REQ = 3,
		/// <summary>
		/// Power off response message
		/// </summary>
		MTC_POWER_OFF_RESP = 102,
		/// <summary>
		/// State transition request message
		/// </summary>
		MTC_STATE_REQ = 1,
		/// <summary>
		/// State transition response
		/// </summary>
		MTC_STATE_RESP = 100,
		/// <summary>
		/// State transition completed indication
		/// </summary>
		MTC_STATE_INFO_IND = 192,
		/// <summary>
		/// State query message
		/// </summary>
		MTC_STATE_QUERY_REQ = 2,
		/// <summary>
		/// State query response
		/// </summary>
		MTC_STATE_QUERY_RESP = 101,
		/// <summary>
		/// Sleep request message
		/// </summary>
		MTC_SLEEP_REQ = 5,
		/// <summary>
		/// Sleep response
		/// </summary>
		MTC_SLEEP_RESP = 104,
		/// <summary>
		/// Common messages header
		/// </summary>
		COMMON_MESSAGE = 240,
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Messages.Common 
{
	// SubMessages
	[Serializable] public enum SubmessageIds 
	{ 
		/// <summary>
		/// Response to a nonexisting subsystem or to a subsystem which request
		/// cannot be handled due to some failure
		/// </summary>
		COMM_ISA_ENTITY_NOT_REACHABLE_RESP = 20, 
		/// <summary>
		/// Response to request which cannot be handled due to unknown message resource id or
		/// server entity does not exists  
		/// </summary>
		COMM_SERVICE_NOT_IDENTIFIED_RESP = 1, 
		/// <summary>
		/// Request the name of the subsystem and its software version number 
		/// </summary>
		COMM_SERVER_VERSION_GET_REQ = 2, 
		/// <summary>
		/// Response to the version get message. 
		/// </summary>
		COMM_SERVER_VERSION_GET_RESP = 3, 
		/// <summary>
		/// Request the ISA version of the subsystem’s Message Router 
		/// </summary>
		COMM_ISI_VERSION_GET_REQ = 18, 
		/// <summary>
		/// Response to the ISA version get message. 
		/// </summary>
		COMM_ISI_VERSION_GET_RESP = 19, 
		/// <summary>
		/// Message received is not authenticated 
		/// </summary>
		COMM_SERVICE_NOT_AUTHENTICATED_RESP = 23, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum CommIsaEntityNotReachableStatus 
	{ 
		/// <summary>
		/// Subsystem’s Message Router can see the requested subsystem but the 
		/// message could not be sent, therefore operations requested should not 
		/// be assumed to have been performed 
		/// </summary>
		COMM_ISA_ENTITY_NOT_AVAILABLE = 0, 
		/// <summary>
		/// Subsystem’s Message Router has no knowledge of the requested subsystem 
		/// and therefore it shall not be required to follow the rest of this specification 
		/// </summary>
		COMM_ISA_ENTITY_NOT_EXISTING = 1, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum CommStringType 
	{ 
		/// <summary>
		/// ASCII text coded string 
		/// </summary>
		COMM_STRING_ASCII = 0, 
		/// <summary>
		/// Unicode text coded string 
		/// </summary>
		COMM_STRING_UNICODE = 1, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcAction 
	{ 
		/// <summary>
		/// Subsystem is in startup state and not ready to communicate with other 
		/// subsystems 
		/// </summary>
		MTC_START = 3, 
		/// <summary>
		/// Subsystem has started and is ready to communicate with other subsystems 
		/// </summary>
		MTC_READY = 4, 
		/// <summary>
		/// Cellular subsystem service(s) not available 
		/// </summary>
		MTC_NOS_READY = 12, 
		/// <summary>
		/// Subsystem has restarted if this information is published; if not subsystem 
		/// is restarting but working stuffs are in progress 
		/// </summary>
		MTC_SOS_START = 17, 
		/// <summary>
		/// Subsystem has finished restarting and is ready to communicate with other 
		/// subsystems 
		/// </summary>
		MTC_SOS_READY = 18, 
		/// <summary>
		/// State change can not be applied yet, infocode required Support for performing 
		/// a state transition is missing 
		/// </summary>
		MTC_NOT_SUPPORTED = 20, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcIndAction 
	{ 
		/// <summary>
		/// Subsystem is in startup state and not ready to communicate with other 
		/// subsystems 
		/// </summary>
		MTC_START = 3, 
		/// <summary>
		/// Subsystem is ready to communicate with other subsystems 
		/// </summary>
		MTC_READY = 4, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcIndStateConstants 
	{ 
		/// <summary>
		/// Local state
		/// </summary>
		MTC_LOCAL = 5, 
		/// <summary>
		/// Test state, used for testing purposes 
		/// </summary>
		MTC_TEST = 4, 
		/// <summary>
		/// RF inactive state
		/// </summary>
		MTC_RF_INACTIVE = 10, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcInfoOkFail 
	{ 
		/// <summary>
		/// State change can be or was currently applied successfully 
		/// </summary>
		MTC_OK = 0, 
		/// <summary>
		/// State change cannot be or was currently applied unsuccessfully 
		/// </summary>
		MTC_FAIL = 1, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcPowerOffInfo 
	{ 
		/// <summary>
		/// Shutdown with normal shut-down procedure 
		/// </summary>
		MTC_NORMAL_POWER_OFF = 0, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcSleepRespStatus 
	{ 
		/// <summary>
		/// State change can be or was currently applied successfully 
		/// </summary>
		MTC_OK = 0, 
		/// <summary>
		/// State change can not be applied This is done due to user specific reasons 
		/// </summary>
		MTC_NOT_ALLOWED = 2, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcStateConstants 
	{ 
		/// <summary>
		/// Power off state (also called maintenance state) Minimum functionality, 
		/// the lower level is reset and the entity is in the standby state 
		/// </summary>
		MTC_POWER_OFF = 0, 
		/// <summary>
		/// Normal operational state 
		/// </summary>
		MTC_NORMAL = 1, 
		/// <summary>
		/// Test state, used for testing purposes 
		/// </summary>
		MTC_TEST = 4, 
		/// <summary>
		/// Local state 
		/// </summary>
		MTC_LOCAL = 5, 
		/// <summary>
		/// Server shutdown test state 
		/// </summary>
		MTC_TEST_SERVER_SHUTDOWN = 6, 
		/// <summary>
		/// Finui readiness state 
		/// </summary>
		MTC_FINUI_READINESS = 7, 
		/// <summary>
		/// RF inactive state 
		/// </summary>
		MTC_RF_INACTIVE = 10, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcStateRespStatus 
	{ 
		/// <summary>
		/// Normal, success 
		/// </summary>
		MTC_OK = 0, 
		/// <summary>
		/// State change cannot be applied unsuccesfully. This is done due to system 
		/// specific reasons, e.g. patch download fails, The reason is informed in 
		/// infocode 
		/// </summary>
		MTC_FAIL = 1, 
		/// <summary>
		/// State change can not be applied. This is done due to user specific reasons 
		/// </summary>
		MTC_NOT_ALLOWED = 2, 
		/// <summary>
		/// State change can not be applied. Some other state change is already in 
		/// progress 
		/// </summary>
		MTC_STATE_TRANSITION_GOING_ON = 5, 
		/// <summary>
		/// The requested state is already active 
		/// </summary>
		MTC_ALREADY_ACTIVE = 6, 
	}
}

namespace Nokia.RD.MessageAPI.Mtc.Tables 
{
	// Table Constants
	[Serializable] public enum MtcStatusInfo 
	{ 
		/// <summary>
		/// State change can be or was currently applied successfully 
		/// </summary>
		MTC_OK = 0, 
		/// <summary>
		/// State change cannot be or was currently applied unsuccessfully 
		/// </summary>
		MTC_FAIL = 1, 
		/// <summary>
		/// State change can not be applied. This is done due to user specific reasons 
		/// </summary>
		MTC_NOT_ALLOWED = 2, 
		/// <summary>
		/// State change can not be applied. Some other state change is already in 
		/// progress 
		/// </summary>
		MTC_STATE_TRANSITION_GOING_ON = 5, 
		/// <summary>
		/// The requested state is already active 
		/// </summary>
		MTC_ALREADY_ACTIVE = 6, 
	}
}
