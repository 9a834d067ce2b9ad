/*
 * Plain record of public fields with no behavior; each string field starts empty rather than null
 * until code assigns it.
 */
using UnityEngine;

public class Kakao_FriendsInfo
{
	public uint user_id;
	public string kakao_id = string.Empty;
	public string nickname = string.Empty;
	public string friend_nickname = string.Empty;
	public string profile_image_url = string.Empty;
	public string hashed_talk_user_id = string.Empty;
	public bool message_blocked;
	public bool bInvite;
	public uint offlinetime;
}
