#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo
{
	using System;
	
	
	/// <summary>
	///  Contains the resource ID and version ID of the MessageAPI resource.
	/// </summary>
	internal class ThisResource
	{
		
		/// <summary>
		/// <para>Contains the ID of the MessageAPI resource.</para>
		/// </summary>
		internal static byte resourceId = 27;
		
		/// <summary>
		/// Never read inside this class as shown; only resourceId is exposed, through
		/// PhoneInfoResource.ResourceId.
		/// </summary>
		private static string versionId = "001.000";
	}
	
	/// <summary>
	/// Contains the MessageAPI resource variables.
	/// </summary>
	public class PhoneInfoResource
	{

		/// <summary>
		/// <para>Gets and sets if value out of ragge exception exception can be thrown.</para>
		/// </summary>
		private static bool canThrowValueOutOfRangeException;
		
		/// <summary>
		/// <para>
		/// Gets and sets if value out of range exception can be thrown.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// true:  Exception can be thrown.</para>
		/// <para>
		/// false: Exception cannot be thrown.</para>
		/// </value>
		/// <remarks>
		/// <para>
		/// If true then sending message will fail if value out of range.</para>
		/// </remarks>
		public static bool CanThrowValueOutOfRangeException
		{
			get
			{
				return canThrowValueOutOfRangeException;
			}
			set
			{
				// Static and shared by every caller in the process, so changing it alters range
				// checking for all messages sent afterwards, not just one sender's.
				canThrowValueOutOfRangeException = value;
			}
		}

		/// <summary>
		/// <para>Gets the MessageAPI resource ID.</para>
		/// </summary>
		public static byte ResourceId
		{
			get
			{
				// Returns the field directly, so any code that assigns ThisResource.resourceId
				// changes the ID reported here.
				return ThisResource.resourceId;
			}
		}
	}
}

#pragma warning restore 1591
