/*
 * Checks the menu after launch: its travellers, music, buttons and services, how a chosen
 * traveller starts the desk, and that interstitials show before stages one and three until ads are
 * removed. Each test begins with Play.Launch or Play.ReachStage, which load the scene anew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchShowsTheMenuWithItsTravellersAircraftMusicAndButtons()
    {
        Play.Launch();
        Engine.Run(3f);
        Assert.Contains("YPur_ _status=close", Engine.log);
        Assert.Contains("Music: music0", AudioSource.played);
        Assert.Contains("OneShotBg: sound16", AudioSource.played);
        // After three seconds of play the background aircraft must no longer sit at this position.
        Assert.NotEqual(new Vector3(3, 0, -0.3f), Commands.Find("BackgroundAircraft").transform.localPosition);
        for (int i = 0; i < 6; i++) Assert.True(Play.Shown("player" + i));
        // The last of the six travellers stands at x 1.25, checked to two decimal places.
        Assert.Equal(1.25f, Commands.Find("player5").transform.localPosition.x, 2);
        foreach (string b in new[] { "Play", "Quit", "Site", "Rate", "RemoveAds" })
        {
            Assert.Equal(1f, Commands.Find(b).transform.localScale.x, 2);
            Assert.True(Commands.Find(b).GetComponent<BoxCollider>().enabled);
        }
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData("Play", "traveller")]
    [InlineData("player2", "traveller2")]
    public void PlayOrAMenuTravellerStartsTheDeskWithThatTraveller(string button, string look)
    {
        Play.Launch();
        Commands.Tap(button);
        Assert.False(Play.Shown("player0"));
        Assert.False(Commands.Find("RemoveAds").GetComponent<BoxCollider>().enabled);
        // 5.5 seconds is enough for the menu to give way to the Registration stage.
        Engine.Run(5.5f);
        Assert.False(Play.Shown("Menu"));
        Assert.True(Play.Shown("Registration"));
        Assert.StartsWith(look, Commands.Find("Traveller0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("Music: music1", AudioSource.played);
    }

    [Fact]
    public void MenuServicesOpenTheSiteAndRatePageAndQuit()
    {
        Play.Launch();
        Commands.Tap("Site");
        Commands.Tap("Rate");
        Commands.Tap("RemoveAds");
        Assert.Contains("Application.OpenURL https://example.com/site", Engine.log);
        Assert.Contains("Application.OpenURL https://example.com/rate", Engine.log);
        Assert.Contains("YPurchase: disableads not bought", Engine.log);
        // After the not-bought answer this status reads true.
        Assert.True(C_StartController.GetStatusPurchageAds());
        Commands.Tap("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void InterstitialsShowBeforeStagesOneAndThreeUntilAdsAreRemoved()
    {
        // Reaching stage 3 passes stages one, two and three, and only one and three bring an
        // interstitial, so two are expected.
        Play.ReachStage(3);
        Assert.Equal(2, Engine.log.Count(l => l == "YSupport: interstitial ad shown"));

        // With the store answering bought, the RemoveAds button is shrunk to zero with its
        // collider off, and no interstitial appears.
        Play.ReachStage(1, true);
        Assert.Equal(0f, Commands.Find("RemoveAds").transform.localScale.x);
        Assert.False(Commands.Find("RemoveAds").GetComponent<BoxCollider>().enabled);
        Assert.DoesNotContain("YSupport: interstitial ad shown", Engine.log);
    }
}
