/*
 * Declares a Twitter manager contract, extending IDispatcher, covering initialization, user
 * authentication, user data, text or image posts, logout, and state flags.
 */
using UnityEngine;

public interface TwitterManagerInterface : IDispatcher
{
	void Init();
	void Init(string consumer_key, string consumer_secret);
	void AuthenticateUser();
	void LoadUserData();
	void Post(string status);
	void Post(string status, Texture2D texture);
	/// <summary>
	/// Unlike Post, these overloads return a TwitterPostingTask the caller receives.
	/// </summary>
	TwitterPostingTask PostWithAuthCheck(string status);
	TwitterPostingTask PostWithAuthCheck(string status, Texture2D texture);
	void LogOut();

	bool IsAuthed{get;}
	bool IsInited{get;}
	TwitterUserInfo userInfo{get;}
}
