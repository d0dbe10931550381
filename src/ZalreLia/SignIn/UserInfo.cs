/*
 * Serializable user record with id, email, name, token, error and detection status. ToString
 * returns JsonHelper's JSON, and the enum's StringEnumConverter makes Json.NET write status names,
 * not numbers.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalreLia.SignIn
{
	[Serializable]
	public class UserInfo
	{
		public string userId;
		public string email;
		public string displayName;
		public string idToken;
		public string error;

		public UserDetectionStatus userDetectionStatus;

		[JsonConverterAttribute(typeof(StringEnumConverter))]
		public enum UserDetectionStatus
		{
			LikelyReal,
			Unknown,
			Unsupported
		}

		public string ToJsonString()
		{
			return JsonHelper.SerializeObject(this);
		}

		override public string ToString()
		{
			return ToJsonString();
		}
	}
}
