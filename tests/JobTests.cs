/*
 * Plays each job end to end: Run feeds text commands such as tap, wait, send, screen, offline and
 * online to the game and returns what it printed, and Find, Shown, Texture and Parent then check
 * the scene. Each test begins with a fresh game on its own data folder. Restart starts a new run
 * on that same folder, so preferences and the archive file carry over, which is how the
 * persistence checks work. Waits are in seconds, as the sixty-second idle test shows.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in JOBS.md, played through the scenes that the start builds.</summary>
public class JobTests : Play
{
    [Fact]
    public void PlayHidesTheBannerAndSwitchesToTheLevelOneSecondLater()
    {
        // A short wait lets the start finish; level stays 1 until Scense gets OnLevel, which
        // raises it to 2.
        Run("wait 0.02");
        Assert.Equal(1, Volume.volume.level);
        Run("send Scense OnLevel", "wait 0.02");
        Assert.Equal(2, Volume.volume.level);
        // The new run on the same data still reads level 2.
        Restart();
        Assert.Equal(2, Volume.volume.level);
        // A banner is shown first so the Play tap can be seen hiding it.
        Run("send admobdemo ShowBannerTop");
        // At 0.9 seconds the start screen is still up; only after the extra 0.1 and one short step
        // is the Room shown with SceneNum 1.
        var said = Run("tap Play", "wait 0.9");
        Assert.Contains("Curtain plays gd_s", said);
        Assert.Contains("banner hidden", said);
        Assert.True(Shown("Play"));
        Run("wait 0.1", "wait 0.02");
        Assert.True(Shown("Room"));
        Assert.Equal(1, GameManager.instance.SceneNum);
        // Each of these objects must be listed exactly once by the host after the switch, so
        // entering the room adds no second copy.
        foreach (var kept in new[] { "Volume", "admobdemo", "GameManager" })
            Assert.Single(Host.Show().Split('\n'), line => line.TrimEnd() == kept);
    }

    [Fact]
    public void ArrowsTurnTheWallsAndTheWallShownComesBackAtTheNextStart()
    {
        // The 1.1-second wait covers the one-second switch; one left from wall0 shows wall3, so
        // the walls turn downward and wrap from 0 to 3.
        Run("tap Play", "wait 1.1", "tap left");
        Assert.True(Shown("wall3"));
        Assert.False(Shown("wall0"));
        // The next run opens on wall3 again, and a further left goes on to wall2.
        Restart();
        Run("tap Play", "wait 1.1");
        Assert.True(Shown("wall3"));
        Run("tap left");
        Assert.True(Shown("wall2"));
        Assert.False(Shown("wall3"));
    }

    [Fact]
    public void AnItemIsPickedUpLookedAtAndUsed()
    {
        Run("tap Play", "wait 1.1");
        // Picking up plays sound1, moves the screwdriver under Props as a 113-wide icon, and
        // PropsXX shows the full screwdriver texture.
        Assert.Contains("sound sound1", Run("tap screwdriver"));
        Assert.Equal("Props", Parent("screwdriver"));
        Assert.Equal("screwdriver_icon", Texture("screwdriver"));
        Assert.Equal(113, ((RectTransform)Find("screwdriver").transform).sizeDelta.x);
        Assert.Equal("screwdriver", Texture("PropsXX"));
        // After battery then screwdriver, the screwdriver sits under itm with screwdriver_use
        // shown.
        Run("tap battery", "tap screwdriver");
        Assert.Equal("screwdriver", Parent("itm"));
        Assert.True(Shown("screwdriver_use"));
        Run("tap itm");
        Assert.Equal("screwdriver", Texture("PropsXX"));
        // Using it greys the icon to 0.4, 0.4, 0.4, and a later tap on key moves the used
        // screwdriver under dy.
        Run("tap screwdriver", "tap screwdriver_use");
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), Find("screwdriver").GetComponent<RawImage>().color);
        Run("tap key");
        Assert.Equal("dy", Parent("screwdriver"));
    }

    [Fact]
    public void TheLockOpensOnItsSequence()
    {
        // After tap right reaches the lock, nine turns follow: three left, two right, four left.
        Run("tap Play", "wait 1.1", "tap right", "tap lock_left", "tap lock_left", "tap lock_left",
            "tap lock_right", "tap lock_right", "tap lock_left", "tap lock_left", "tap lock_left", "tap lock_left");
        // The tenth turn completes the sequence, plays sound5, leaves digit0 at _4 and shows Open.
        Assert.Contains("sound sound5", Run("tap lock_left"));
        Assert.Equal("_4", Texture("digit0"));
        Assert.True(Shown("Open"));
    }

    [Fact]
    public void ASaveIsRestoredWhenTheLevelIsEnteredInTheNextRun()
    {
        // Taking the screwdriver and turning right writes the archive file into the data folder.
        Run("tap Play", "wait 1.1", "tap screwdriver", "tap right");
        Assert.True(File.Exists(Path.Combine(data, "ArchiveFile.Json")));
        Restart();
        // The extra short step after entering the level is when the saved item and wall1 are back.
        Run("tap Play", "wait 1.1", "wait 0.02");
        Assert.Equal("Props", Parent("screwdriver"));
        Assert.Equal("screwdriver_icon", Texture("screwdriver"));
        Assert.True(Shown("wall1"));
        Assert.False(Shown("wall0"));
    }

    [Fact]
    public void TheLevelEndCelebratesAfterTheInterstitialAndGoesBackToStart()
    {
        Run("tap Play", "wait 1.1");
        // OnAnim shows the confetti and plays sound11 at once.
        var said = Run("send End OnAnim");
        Assert.True(Shown("Confetti"));
        Assert.Contains("sound sound11", said);
        // Three seconds later the interstitial opens, End plays js and the confetti is gone.
        said = Run("wait 3", "wait 0.02");
        Assert.Contains("interstitial opens", said);
        Assert.Contains("End plays js", said);
        Assert.False(Shown("Confetti"));
        // Congratulations is still hidden 1.9 seconds on; after 0.1 more, home leads back to Play.
        Run("wait 1.9");
        Assert.False(Shown("Congratulations"));
        Run("wait 0.1", "tap home");
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void SoundsPlayAndMuteSilencesThemUntilSoundComesBack()
    {
        // Entering the room plays sound3 and back plays sound2.
        Assert.Contains("sound sound3", Run("tap Play", "wait 1.1"));
        Assert.Contains("sound sound2", Run("tap back"));
        Run("wait 1.1", "tap Play", "wait 1.1", "tap left");
        // The door plays sound4 at once and sound5 only between 0.7 and 0.8 seconds later.
        var said = Run("tap door", "wait 0.7");
        Assert.Contains("sound sound4", said);
        Assert.DoesNotContain("sound sound5", said);
        Assert.Contains("sound sound5", Run("wait 0.1"));
        // Mute mutes Music, shows sound_off and silences every sound, so the door prints nothing;
        // unmuting plays sound0 and shows sound_on.
        Run("tap Mute");
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
        Assert.Equal("sound_off", Texture("Mute"));
        Assert.Equal("", Run("tap door", "wait 1"));
        Assert.Contains("sound sound0", Run("tap Mute"));
        Assert.Equal("sound_on", Texture("Mute"));
    }

    [Fact]
    public void AboutSixtySecondsWithoutATapBringTheInterstitial()
    {
        // With no tap, loading appears at 60 seconds, not at 59.9, and mutes the music.
        Run("wait 59.9");
        Assert.False(Shown("loading"));
        Run("wait 0.1");
        Assert.True(Shown("loading"));
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
        // One second on, the interstitial opens, loading hides and the music plays again; three
        // seconds later load_back is active.
        var said = Run("wait 1", "wait 0.02");
        Assert.Contains("interstitial opens", said);
        Assert.False(Shown("loading"));
        Assert.False(Find("Music").GetComponent<AudioSource>().mute);
        Run("wait 3");
        Assert.True(Find("load_back").activeSelf);
    }

    [Fact]
    public void BannersAndInterstitialsAreShownAndRemoved()
    {
        // Each call reports on the banner before it: showing middle destroys the top one, and
        // after RemoveBanner a new top destroys the one at 230,215.
        Assert.Contains("banner shown at the top", Run("send admobdemo ShowBannerTop"));
        Assert.Contains("banner destroyed at the top", Run("send admobdemo ShowBannerMiddle"));
        Assert.Contains("banner hidden", Run("send admobdemo RemoveBanner"));
        Assert.Contains("banner destroyed at 230,215", Run("send admobdemo ShowBannerTop"));
        // Offline the interstitial fails, and the second online prints nothing more, so the
        // trimmed output is only the failure line.
        var said = Run("offline", "send admobdemo ShowInterstitial", "online", "wait 1");
        Assert.Equal("interstitial failed to load", said.Trim());
        // Carriage returns are dropped so the two-line check holds whatever line ending WriteLine
        // writes.
        Assert.Contains("interstitial loaded\ninterstitial opens", Run("send admobdemo ShowInterstitial").Replace("\r", ""));
    }

    [Fact]
    public void MoreGamesListsEachGameAndOpensItsOwnLink()
    {
        // Entry 1 carries the second game's title and sprite, each entry opens its own link,
        // Privacy opens a privacy link and Close hides MoreGame.
        Run("tap More", "wait 0.02");
        Assert.Equal("Game Two", Find("1").transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("game2", Find("1").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Contains("open https://games.example/two", Run("tap 1"));
        Assert.Contains("open https://games.example/one", Run("tap 0"));
        Assert.Contains("privacy", Run("tap Privacy"));
        Run("tap Close");
        Assert.False(Shown("MoreGame"));
    }

    [Fact]
    public void TheCanvasFitsWideAndNarrowScreens()
    {
        // The scale starts at 1/108; on a 1024 by 768 screen it becomes 0.75/108, 0.75 being 768
        // over 1024, compared to six digits.
        Assert.Equal(1f / 108f, Find("Canvas").transform.localScale.x, 6);
        Run("screen 1024 768", "wait 0.02");
        Assert.Equal(0.75f / 108f, Find("Canvas").transform.localScale.x, 6);
    }
}
