/*
 * Checks the loading screen opened from the main menu: its bar and percentage, the ad request
 * printed past halfway for the level only, and the final scene change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    static Zalrotro.Loading MainMenu()
    {
        Engine.Reset();
        Scenes.Setup();
        Engine.OpenScene("MainMenu");
        Engine.Step(0.02f);
        // The bool conversion skips null components.
        return Engine.objects.Select(gameObject => gameObject.GetComponent<Zalrotro.Loading>()).First(loading => loading);
    }

    [Fact]
    public void LoadingByNameFillsTheBarAndAsksForTheAdPastHalfwayThenOpensTheLevel()
    {
        Zalrotro.Loading loading = MainMenu();
        Assert.DoesNotContain("loading gameplay", Play.Output(() =>
        {
            loading.LoadScene("Env 1 city");
            Engine.Step(0.4f);
        }));
        // At 0.4 s the bar stands at 38 %, below half, so no ad has been requested yet.
        Assert.Equal("38.0 %", loading.LoadingPercentage.text);
        Assert.Equal(0.38f, loading.LoadingFiller.fillAmount, 3);
        Assert.Contains("loading gameplay", Play.Output(() => Engine.Step(0.8f)));
        Assert.Equal("Env 1 city", Engine.scene);
    }

    [Fact]
    public void ByBuildIndexOnlyTheLevelAsksForTheAdAndThePercentageKeepsTwoDigits()
    {
        Zalrotro.Loading loading = MainMenu();
        Assert.Contains("loading gameplay", Play.Output(() =>
        {
            loading.LoadScene(1);
            Engine.Step(0.08f);
            // 6 % is padded to two digits.
            Assert.Equal("06.0 %", loading.LoadingPercentage.text);
            Engine.Step(1);
        }));
        loading = MainMenu();
        Assert.DoesNotContain("loading gameplay", Play.Output(() =>
        {
            // Build index 0 loads with no ad request.
            loading.LoadScene(0);
            Engine.Step(1.2f);
        }));
    }
}
