using System;
using UnityEngine;
using Xunit;

// Job 33 (options): a setting changed on its option page as the player does, applied and saved, and
// read back at the next start.
public class OptionTests : IDisposable
{
	public OptionTests()
	{
		GuiTests.LoadGameScene();
		GameConfig.instance.optoinSoundBGM = 1;
	}

	public void Dispose()
	{
		GameConfig.instance.optoinSoundBGM = 1;
		GuiTests.UnloadStringTable();
		Engine.Reset();
	}

	// The pause menu of a dungeon: its option tab turns the music off; the music stops, the choice is
	// saved, and the config of the next start reads it back.
	[Fact]
	public void MusicTurnedOffInThePauseOptionsStopsAndStaysOffAtTheNextStart()
	{
		BattleTests.HandTable("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 1, \"_miNo\": 1 }");
		BattleTests.HandTable("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1, \"_regionType\": 0 }");
		DungeonManager.instance.SetCurrentDungeon(1);
		SoundManager.PlayBGM(SoundSceneType.Lobby);
		AudioSource music = SoundManager.instance.gameObject.audio;
		Assert.True(music.isPlaying);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PauseInGameGUI);
		GUIManager.instance.OpenWindow(WindowType.PauseInGameGUI);
		Transform pause = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI).transform;
		Assert.True(UICamera.Click(pause.Find("TabOption").gameObject));
		Engine.Frame();
		Assert.True(pause.Find("Graphics/Toggles/BGMOn").GetComponent<UIToggle>().value);
		Assert.True(UICamera.Click(pause.Find("Graphics/Toggles/BGMOff").gameObject));

		Assert.False(music.isPlaying);
		GameConfig nextStart = (GameConfig)Activator.CreateInstance(typeof(GameConfig), true);
		Assert.Equal(0, nextStart.optoinSoundBGM);
	}
}
