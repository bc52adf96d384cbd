/*
 * Wraps a native community profile holding a name, a summary and a picture URL. Unlike the command
 * wrappers, a profile can be constructed from managed code: the constructor asks the bridge to
 * create the native profile and then binds to the returned handle. Every getter and setter reads
 * or writes the native object directly, and nothing is cached here. The profile is what
 * Communities.create and Community.updateProfile serialize and send across.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Object representing the profile of a community.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.CommunityProfile")]
	public class CommunityProfile : BridgeObject
	{
		public CommunityProfile(System.String name)	: base(0)
		{
			var nameArg = name;
			// The base class starts with id 0 and gets a real handle only when Init receives the
			// native object's long id. Until this constructor finishes, the profile has no native
			// object behind it.
			var returnedValue = Evsarix.Bridge.JniHelper.CallStatic<long>(_bridgeClassName,
				"CommunityProfile____String",
				nameArg
				);
			Init(returnedValue);
		}


		protected CommunityProfile(ObjectId objectId) : base(objectId) {}


		static String _bridgeClassName = "evsarix.bridge.membership.CommunityProfileBridge";				
		/// <summary>
		///  The name of the community.
		/// </summary>
		public System.String getName()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getName___String",
				GetObjectId()
				);
			System.String returnedValue = returnedJson;
			return (returnedValue);
		}

		/// <summary>
		///  Sets the name of the community.
		/// </summary>
		public void setName(System.String name)
		{
			var nameArg = name;
			// Writes straight to the native profile; there is no reply to check.
			Evsarix.Bridge.JniHelper.CallStatic(_bridgeClassName,
				"setName___void_String",
				GetObjectId(), nameArg
				);
		}



		/// <summary>
		///  The description/summary of the community.
		/// </summary>
		public System.String getSummary()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getSummary___String",
				GetObjectId()
				);
			System.String returnedValue = returnedJson;
			return (returnedValue);
		}

		/// <summary>
		///  Sets the description/summary of the community.
		/// </summary>
		public void setSummary(System.String description)
		{
			var descriptionArg = description;
			Evsarix.Bridge.JniHelper.CallStatic(_bridgeClassName,
				"setSummary___void_String",
				GetObjectId(), descriptionArg
				);
		}



		/// <summary>
		///  The picture URL of the community.
		/// </summary>
		public System.Uri getPictUrl()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getPictUrl___Uri",
				GetObjectId()
				);
			// The URL comes back as a string, and SerializationHelper turns it into a Uri.
			System.Uri returnedValue = Evsarix.Bridge.SerializationHelper.Deserialize<System.Uri>(returnedJson);
			return (returnedValue);
		}

		/// <summary>
		///  Sets the picture URL of the community.
		/// </summary>
		public void setPictUrl(System.Uri pictUrl)
		{
			// The Uri is converted with SerializationHelper, not JsonHelper, which matches how
			// getPictUrl decodes it.
			var pictUrlArg = Evsarix.Bridge.SerializationHelper.Serialize(pictUrl);
			Evsarix.Bridge.JniHelper.CallStatic(_bridgeClassName,
				"setPictUrl___void_Uri",
				GetObjectId(), pictUrlArg
				);
		}



		/// <summary>
		///  Export the profile as a JSONObject for customization purpose.
		/// </summary>
		public JsonObject toJson()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"toJson___JSONObject",
				GetObjectId()
				);
			// The result is wrapped in a BridgeResult, so a native failure while exporting is
			// rethrown here instead of returning a value.
			BridgeResult<JsonObject> bridgeResult = Evsarix.Bridge.JsonHelper.DeserializeBridgeResult<JsonObject>(returnedJson);
			if (bridgeResult.Kind == BridgeResult<JsonObject>.Type.Exception) { throw bridgeResult.Exception; }

			return bridgeResult.Value;
		}



	}
}
