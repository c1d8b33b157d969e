using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

// Job 39: DebugUI's one command of this build (the developer menus are empty in it): an error report
// goes through the title scene's LogReporter to the exception server, with the lord's name; the same
// report from the same place goes once.
public class DebugReportTests : LobbySession
{
	[Fact]
	public void DebugUISendsAnErrorReportWithTheLordsNameToTheExceptionServerOnce()
	{
		// The report is sealed with the default key of the hidden resource: it is taken as
		// NetworkManager hands it to the wire.
		List<string> urls = new List<string>();
		List<Packet_LOG_EXCEPTION_ERRORS> reports = new List<Packet_LOG_EXCEPTION_ERRORS>();
		Func<string, object, WWWOnPacket, bool> send = (url, packet, onComplete) =>
		{
			urls.Add(url);
			reports.Add(packet as Packet_LOG_EXCEPTION_ERRORS);
			return true;
		};
		FieldInfo sendField = typeof(NetworkManager).GetField("_Send", BindingFlags.NonPublic | BindingFlags.Instance);
		sendField.SetValue(NetworkManager.instance, Delegate.CreateDelegate(sendField.FieldType, send.Target, send.Method));

		for (int i = 0; i < 2; i++)
			DebugUI.SendLogAndStackToServer("pauseInGameGUI == null");

		Assert.Equal(new[] { NetworkDefine.urlExceptionServer }, urls);
		Assert.Contains("[Message] pauseInGameGUI == null", reports[0].error_comment);
		Assert.Contains("Nickname: " + lord.NickName, reports[0].error_comment);
	}
}
