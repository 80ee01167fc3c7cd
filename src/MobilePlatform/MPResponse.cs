/*
 * Holds the data types for platform replies. Every response derives from MPResponse and carries an
 * ErrorInfo. The friend-related responses expose list types that each have a single shared
 * instance.
 */
using System.Collections.Generic;

namespace MobilePlatform
{
	public class ErrorInfo {
		public ERRORCODE Code { get; set; }
		public string Message { get; set; }
	}

	public class UserInfo {
		public int CyletixSN { get; set; }
		public string NickName { get; set; }		
		public string ProfileImageUrl { get; set; }

		/// <summary>
		/// Resets the user to zero and empty strings so the same instance can be reused.
		/// </summary>
		public void clean()
		{
			CyletixSN 		= 0;
			NickName    	= string.Empty;
			ProfileImageUrl = string.Empty;
		}
	}

	public class MPResponse {
		/// <summary>
		/// Created eagerly so callers can set Error.Code directly, as the object initializer in
		/// MPCallback.LoginFailure does.
		/// </summary>
		public ErrorInfo Error = new ErrorInfo();
	}

	public class LoginResponse : MPResponse {
		public UserInfo User = new UserInfo();
	}

	/// <summary>
	/// The private constructor and static instance mean only one list of this type exists, so
	/// contents persist across responses until a caller clears them.
	/// </summary>
	public sealed class FindFriendList : List<UserInfo>
	{
		FindFriendList() { }

		static readonly FindFriendList instance = new FindFriendList();

		public static FindFriendList Instance
		{
			get { return instance; }
		}
	}

	public class FindFriendListResponse : MPResponse {
		/// <summary>
		/// Returns the shared singleton rather than a new list, so every FindFriendListResponse
		/// sees the same entries.
		/// </summary>
		public FindFriendList FindFriendList { get { return MobilePlatform.FindFriendList.Instance; } }
	}

	/// <summary>
	/// Uses the same single-instance pattern as FindFriendList; FriendInviteList and
	/// FriendInviteToMeList follow it too.
	/// </summary>
	public sealed class FriendList : List<UserInfo>
	{
		FriendList() { }

		static readonly FriendList instance = new FriendList();

		public static FriendList Instance
		{
			get { return instance; }
		}
	}

	public class FriendListResponse : MPResponse {
		public FriendList FriendList  { get { return MobilePlatform.FriendList.Instance; } }
	}

	public class FriendInviteResponse : MPResponse {
	}

	public class FriendInviteConfirmResponse : MPResponse {
	}

	public sealed class FriendInviteList : List<UserInfo>
	{
		FriendInviteList() { }

		static readonly FriendInviteList instance = new FriendInviteList();

		public static FriendInviteList Instance
		{
			get { return instance; }
		}
	}

	public class FriendInviteListResponse : MPResponse {
		public FriendInviteList FriendInviteList  { get { return MobilePlatform.FriendInviteList.Instance; } }
	}

	public sealed class FriendInviteToMeList : List<UserInfo>
	{
		FriendInviteToMeList() { }

		static readonly FriendInviteToMeList instance = new FriendInviteToMeList();

		public static FriendInviteToMeList Instance
		{
			get { return instance; }
		}
	}

	public class FriendInviteToMeListResponse : MPResponse {
		public FriendInviteToMeList FriendInviteToMeList  { get { return MobilePlatform.FriendInviteToMeList.Instance; } }
	}

	public class ProfileResponse : MPResponse {
		public UserInfo User = new UserInfo();
		
		public string Name { get; set; }
		public string Sex { get; set; }
		public string Age { get; set; }
		public string Birthday { get; set; }
		public string BloodType { get; set; }
		public string Greeting { get; set; }
	}

	public class LoginPortalResponse : MPResponse {    
		public string Token { get; set; }
		public string TokenSecret { get; set; }

		/// <summary>
		/// Resets both tokens to empty strings so the response can be reused.
		/// </summary>
		public void clean()
		{
			Token 		= string.Empty;
			TokenSecret = string.Empty;
		}
	}
}
