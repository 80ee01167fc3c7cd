/*
 * Declares the MobilePlatform callback type, success and failure codes, and the kinds of platform
 * data.
 */
using UnityEngine;
using MobilePlatform;
/// <summary>
/// 汎用コールバック関数型
/// </summary>
namespace MobilePlatform {
	public delegate void OnCallback();
	
	/// <summary>
	/// Error定数
	/// </summary>
	public enum ERRORCODE {
		SUCCESS = 0,
		FAIL = 1,
	}
	
	public enum MPDATA_TYPE
	{
		/// <summary>
		/// Members without values count up from 0 in order, so LoginPortal is 0 and ProfileJson is
		/// 9.
		/// </summary>
		LoginPortal,
		LoginMPServer,
		FindFriendList,
		FriendList,
		FriendInvite,
		FriendInviteConfirm,
		FriendInviteList,
		FriendInviteToMeList,
		Profile,
		ProfileJson,
	}
	
};
