using System.Reflection;
using UnityEngine;
using Xunit;

// Job 1 and job 2: the start as the host sets it up, and the patch check.
public class StartTests
{
	[Fact]
	public void LogoOpensClosesAndTitleSceneComesUpWithThePatchWindow()
	{
		Engine.Reset();
		Program.Start();

		LogoGUI logo = (LogoGUI)Object.FindObjectOfType(typeof(LogoGUI));
		Assert.NotNull(logo);
		Assert.True(logo.gameObject.activeSelf);

		Engine.Frames(120);

		Assert.False(logo.gameObject.activeSelf);
		Assert.Null(Object.FindObjectOfType(typeof(MelrevanLogoSceneManager)));
		Assert.NotNull(TitleSceneManager.instance);
		Assert.True(TitleSceneManager.instance.uiPatchGUI.isOpened);
	}

	// The title scene's music fades in once and keeps playing: the scene's fade-out tween, set off in
	// the scene file, stays off until the music changes.
	[Fact]
	public void TitleMusicFadesInOnceAndKeepsPlaying()
	{
		Engine.Reset();
		Program.Start();
		float loudest = 0;
		AudioClip clip = null;
		for (int i = 0; i < 600; i++)
		{
			Engine.Frame();
			AudioSource music = SoundManager.instance == null ? null : SoundManager.instance.gameObject.audio;
			if (music == null || !music.isPlaying)
				continue;
			clip = clip ?? music.clip;
			Assert.Same(clip, music.clip);
			Assert.True(music.volume >= loudest, "the music fell from " + loudest + " to " + music.volume);
			loudest = music.volume;
		}
		Assert.True(loudest > 0.5f);
	}

	// The first packets (GET_SERVER_INFO under the default key) can't leave without the hidden key
	// resource; behind it, their replies are handed to the client's own handlers, as the requester would.
	// The title then shows its text from the string bundle that ships in src/Resources.
	[Fact]
	public void PatchCheckEndsAndTheTitleShowsTheStringTableText()
	{
		Engine.Reset();
		typeof(StringTableManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ResourceManager.ClearLoadedAssetBundles();
		Program.Start();
		Engine.Frames(120);

		Answer("OnGetPreServerInfo");
		Engine.Frames(600);
		Assert.Equal(GameUpdateStatus.Queried, NetworkManager.instance.gameUpdateStatus);

		Answer("OnGetServerInfo");
		Engine.Frames(60);
		TitleGUI_CN title = (TitleGUI_CN)Object.FindObjectOfType(typeof(TitleGUI_CN));
		UIButton touch = (UIButton)typeof(TitleGUI_CN).GetField("uiLoginButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(title);
		Assert.Equal("Touch the screen to start", touch.titleText);
	}

	static void Answer(string handler)
	{
		string post = UtilFunc.JsonSerialize(new Packet_GET_SERVER_INFO());
		PacketLockManager.instance.Unlock("GET_SERVER_INFO", ErrorCodes.SUCCESS);
		typeof(NetworkManager).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(NetworkManager.instance, new object[] { post, Program.Server.Packets.Answer(post) });
	}
}
