/*
 * Pins down the rules and branches behind the jobs, driving each through the same Play helpers.
 * Between commands some tests set scene state directly, through SetActive, a texture, a
 * Props_button field or Time.timeScale, to isolate one condition. Others read PlayerPrefs, the
 * archive file or admobdemo fields to confirm what a new run restores or what an ending clears.
 * Where a test stops game time, it either restores the scale itself or checks that the game does.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Ten turns that open the lock when started from reset wheels with Starry_sky shown.
    /// </summary>
    static readonly string[] Sequence = { "tap lock_left", "tap lock_left", "tap lock_left", "tap lock_right",
        "tap lock_right", "tap lock_left", "tap lock_left", "tap lock_left", "tap lock_left", "tap lock_left" };

    [Fact]
    public void TheLockNeedsExactlyTenTurnsWithTheSkyShownAndOnbackResetsTheWheels()
    {
        // One left and one right come first, so the ten turns land after twelve in all and Open
        // stays hidden.
        Run("tap Play", "wait 1.1", "tap right", "tap lock_left", "tap lock_right");
        Run(Sequence);
        Assert.False(Shown("Open"));
        // lock_back resets the wheels, digit0 back to _0 and digit9 to _9.
        Run("tap lock_back");
        Assert.Equal("_0", Texture("digit0"));
        Assert.Equal("_9", Texture("digit9"));
        // With Starry_sky hidden, the same ten turns from reset wheels do not open; with it shown
        // after another reset, they do.
        Find("Starry_sky").SetActive(false);
        Run(Sequence);
        Assert.False(Shown("Open"));
        Find("Starry_sky").SetActive(true);
        Run("tap lock_back");
        Run(Sequence);
        Assert.True(Shown("Open"));
    }

    [Fact]
    public void TheWallsWrapRoundToTheRight()
    {
        // Left then right returns to wall0, and four rights make a full turn back to wall0 with
        // wall3 hidden.
        Run("tap Play", "wait 1.1", "tap left", "tap right");
        Assert.True(Shown("wall0"));
        Run("tap right", "tap right", "tap right", "tap right");
        Assert.True(Shown("wall0"));
        Assert.False(Shown("wall3"));
    }

    [Fact]
    public void TheBoltWorksOnlyWhileTheDetailShowsTheScrewdriverAndItIsNotUsedUp()
    {
        // Without the screwdriver, the bolt tap prints that it is disabled.
        Run("tap Play", "wait 1.1", "tap left", "tap left");
        Assert.Equal("bolt is disabled", Run("tap bolt").Trim());
        // Holding the screwdriver under itm via battery is not enough either.
        Run("tap right", "tap right", "tap screwdriver", "tap battery", "tap left", "tap left");
        Assert.Equal("bolt is disabled", Run("tap bolt").Trim());
        // Nor is tapping itm and sending OnPicture to the screwdriver.
        Run("tap screwdriver", "tap itm", "send screwdriver OnPicture", "wait 0.02");
        Assert.Equal("bolt is disabled", Run("tap bolt").Trim());
        // Setting PropsXX to the mate1 screwdriver texture directly leaves bolt shown after the
        // tap; each short wait lets a frame see the change first.
        Find("PropsXX").GetComponent<RawImage>().texture = Resources.Load<Texture>("mate1/screwdriver");
        Run("wait 0.02", "tap bolt");
        Assert.True(Shown("bolt"));
        // Once the screwdriver's pe[0] also holds that texture, the same tap hides bolt.
        Find("screwdriver").GetComponent<Props_button>().pe[0] = Resources.Load<Texture>("mate1/screwdriver");
        Run("wait 0.02", "tap bolt");
        Assert.False(Shown("bolt"));
    }

    [Fact]
    public void ASaveRestoresEachItemStateEachImageAndEachDisabledButton()
    {
        // The run ends on wall1 after three lefts from wall0 (0 to 3 to 2 to 1) and one lock_left,
        // so the save holds a turned wheel.
        Run("tap Play", "wait 1.1", "tap screwdriver", "tap picture", "tap battery", "tap key",
            "tap picture", "send picture OnPicture", "tap picture", "tap picture_use", "tap battery", "tap battery_prop",
            "tap left", "tap left", "tap left", "tap lock_left");
        Restart();
        Run("tap Play", "wait 1.1", "wait 0.02");
        // The next run restores where each item sits, the used picture's grey, its pe[0], cleared
        // me and prop flags, the wall, digit0 at _9 and the disabled bolt button.
        Assert.Equal("dy", Parent("screwdriver"));
        Assert.Equal("Props", Parent("key"));
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), Find("picture").GetComponent<RawImage>().color);
        Assert.Equal("picture_back", Find("picture").GetComponent<Props_button>().pe[0].name);
        Assert.False(Find("picture").GetComponent<Props_button>().me);
        Assert.False(Find("battery").GetComponent<Props_button>().prop);
        Assert.True(Shown("wall1"));
        Assert.Equal("_9", Texture("digit0"));
        Assert.False(Find("bolt").GetComponent<Button>().enabled);
    }

    [Fact]
    public void AnArchiveOfAnotherSaveVersionIsReplacedByTheTemplateKeepingOpenNum()
    {
        // An archive with SaveVersion 0 is rewritten as version 1 keeping OpenNum 7, and the room
        // opens on wall0.
        File.WriteAllText(Path.Combine(data, "ArchiveFile.Json"), "{\"SaveVersion\":\"0\",\"OpenNum\":7}");
        Run("tap Play", "wait 1.1");
        var archive = JObject.Parse(File.ReadAllText(Path.Combine(data, "ArchiveFile.Json")));
        Assert.Equal("1", (string)archive["SaveVersion"]);
        Assert.Equal(7, (int)archive["OpenNum"]);
        Assert.True(Shown("wall0"));
    }

    [Fact]
    public void TheLevelGameEndResetsTheProgressAndGoesBack()
    {
        // After the picture is used, LevelGame Onlevel leaves load_back inactive at 7.9 seconds.
        Run("tap Play", "wait 1.1", "tap picture", "send picture OnPicture", "tap picture", "tap picture_use",
            "tap left", "send LevelGame Onlevel", "wait 7.9");
        Assert.False(Find("load_back").activeSelf);
        Run("wait 0.1", "tap load_back", "wait 1.1");
        Assert.True(Shown("Play"));
        // Going back clears M, save1 and itm_colol1, removes saveitm1 and prop1, sets level 1 and
        // deletes the archive, so the picture is back on wall0.
        Assert.Equal(0, PlayerPrefs.GetInt("M"));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(0, PlayerPrefs.GetInt("save1"));
        Assert.Equal(0, PlayerPrefs.GetInt("itm_colol1"));
        Assert.False(PlayerPrefs.HasKey("saveitm1"));
        Assert.False(PlayerPrefs.HasKey("prop1"));
        Assert.False(File.Exists(Path.Combine(data, "ArchiveFile.Json")));
        Run("tap Play", "wait 1.1");
        Assert.Equal("wall0", Parent("picture"));
    }

    [Fact]
    public void ATapRestartsTheIdleCountAndEverySecondResumeBringsTheInterstitial()
    {
        // The first resume shows nothing and the second brings loading, which pause hides.
        Run("resume");
        Assert.False(Shown("loading"));
        Run("pause", "resume");
        Assert.True(Shown("loading"));
        Run("pause");
        Assert.False(Shown("loading"));
        // The tap at 50 seconds restarts the count: loading stays hidden 10.5 seconds later and
        // shows 60.1 seconds after the tap.
        Run("wait 50", "tap More", "wait 10.5");
        Assert.False(Shown("loading"));
        Run("wait 49.6");
        Assert.True(Shown("loading"));
        // A tap on a frame with no fixed step counts too.
        Time.timeScale = 0;
        // With the time scale at 0, the tap still resets Volume's time to 0.
        Run("tap More");
        Time.timeScale = 1;
        Assert.Equal(0, Volume.volume.time);
    }

    [Fact]
    public void OfflineTheLoadingOverlayShowsTheNetworkErrorLightingItsSignalsAndDots()
    {
        // Two resumes while offline show NetworkError, with no signal lit and plain Loading text.
        Run("offline", "resume", "resume", "wait 0.02");
        Assert.True(Shown("NetworkError"));
        Assert.False(Shown("signal1"));
        Assert.Equal("Loading", Find("LoadingText").GetComponent<Text>().text);
        // Both count real time, so they go on while game time stands still.
        Time.timeScale = 0;
        // At 0.54 seconds signal1 and one dot show; by 1.64 signal3 and three dots; by 2.14 the
        // cycle starts again.
        Run("wait 0.54");
        Assert.True(Shown("signal1"));
        Assert.False(Shown("signal2"));
        Assert.Equal("Loading.", Find("LoadingText").GetComponent<Text>().text);
        Run("wait 1.1");
        Assert.True(Shown("signal3"));
        Assert.Equal("Loading...", Find("LoadingText").GetComponent<Text>().text);
        Run("wait 0.5");
        Assert.False(Shown("signal1"));
        Assert.Equal("Loading", Find("LoadingText").GetComponent<Text>().text);
        Time.timeScale = 1;
        // Back online, one short step hides NetworkError.
        Run("online", "wait 0.02");
        Assert.False(Shown("NetworkError"));
    }

    [Fact]
    public void MuteIsKeptToTheNextStart()
    {
        // The next run starts muted with sound_off, and entering the room prints no sound.
        Run("tap Mute");
        Restart();
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
        Assert.Equal("sound_off", Texture("Mute"));
        Assert.DoesNotContain("sound", Run("tap Play"));
    }

    [Fact]
    public void TheRewardedVideoNeedsALevelEndAndReportsOpeningWatchingAndClosing()
    {
        // Before a level end the rewarded video prints nothing.
        Assert.Equal("", Run("send admobdemo ShowRewardedVideo"));
        Run("tap Play", "wait 1.1", "send LevelGame Onlevel", "wait 4.5");
        // After the level end, offline it fails to load.
        Assert.Equal("rewarded video failed to load", Run("offline", "send admobdemo ShowRewardedVideo", "online").Trim());
        // Online it sets Videohint to 2 and Opened, and one step with time stopped clears once and
        // puts the time scale back to 1.
        Run("send admobdemo ShowRewardedVideo");
        Assert.Equal(2, admobdemo.instance.Videohint);
        Assert.True(admobdemo.instance.Opened);
        Time.timeScale = 0;
        Run("wait 0.02");
        Assert.False(admobdemo.instance.once);
        Assert.Equal(1, Time.timeScale);
    }
}
