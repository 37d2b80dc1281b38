using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J1_StartShowsMainMenuWithMusicAndWeatherAndEscapeQuits()
    {
        Assert.Equal(_menuSystem.menuScreen.start, FarmScene.menu.current);
        Assert.True(FarmScene.menu.menuObjects[(int)_menuSystem.menuScreen.start].activeSelf);
        _musicFX music = FarmScene.audio.GetComponent<_musicFX>();
        Assert.Equal(music.levelSongs[1], music.currentSong);
        Assert.True(music.songs[(int)music.currentSong].isPlaying);
        Assert.All(FarmScene.menu.WeatherEnable, w => Assert.True(w.activeInHierarchy));
        Assert.False(Application.isQuitRequested);

        Assert.False(FarmConsole.Execute("press Escape"));
        Assert.True(Application.isQuitRequested);
    }
}
