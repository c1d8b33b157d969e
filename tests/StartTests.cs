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

	// The first packet (GET_SERVER_INFO under the default key) can't leave without the hidden key
	// resource; behind it, its reply is handed to the client's own handler, as the requester would.
	[Fact]
	public void PatchCheckEndsAndAsksForTheServerInfo()
	{
		Engine.Reset();
		Program.Start();
		Engine.Frames(120);

		string post = UtilFunc.JsonSerialize(new Packet_GET_SERVER_INFO());
		PacketLockManager.instance.Unlock("GET_SERVER_INFO", ErrorCodes.SUCCESS);
		typeof(NetworkManager).GetMethod("OnGetPreServerInfo", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(NetworkManager.instance, new object[] { post, Program.Server.Packets.Answer(post) });
		Engine.Frames(600);

		Assert.Equal(GameUpdateStatus.Queried, NetworkManager.instance.gameUpdateStatus);
	}
}
