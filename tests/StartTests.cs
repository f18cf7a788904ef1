using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartFillsTheCatalogueAndShowsTheMainMenu()
	{
		Game.Start();
		Assert.Equal(1, PlayerPrefs.GetInt("is_data_init"));
		Assert.NotEqual("", PlayerPrefs.GetString("uuid"));
		Assert.Contains("panels: mainPanel", Game.Show());
		Assert.True(player.self.menuAudio.isPlaying);
		Assert.False(buttoncontrol.self.loadinggameobject.active);
	}
}
