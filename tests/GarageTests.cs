/*
 * Each test clears the saved keys, builds the garage scene through Garage and runs frames, then
 * checks the vehicles' and panels' active flags, the Screen line, the saved keys and the requested
 * scene. The engine's objects and keys are static, so each test starts from Open or Launch, and
 * those reset the scene. Expected values come from Build's setup: five vehicles at (0, 0, 10) and
 * prices 0 to 4000 in steps of 1000.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the example's scenes and the stand-in's frames. The engine's state is
/// static, so the tests share one class and run one at a time.
/// </summary>
public class GarageTests
{
    /// <summary>
    /// Opens the garage with only these keys saved, and runs its first frames.
    /// </summary>
    static Garage Open(params (string key, int value)[] saved)
    {
        // Clearing first keeps keys from an earlier test, such as a bought vehicle or an
        // ActiveIndex, out of this one.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Garage garage = Garage.Build();
        // Without these frames Awake and Start have not run and Spawnablevehicle is still empty.
        Garage.Run(0.1f);
        return garage;
    }

    /// <summary>
    /// Flags come back in list order, so index i of the result is vehicle or panel i.
    /// </summary>
    static bool[] Active(IEnumerable<GameObject> objects) => objects.Select(o => o.activeSelf).ToArray();

    [Fact]
    public void LaunchKeepsSavedProgressAndSavesTheGameId()
    {
        // Set before Launch and not cleared, so the check shows that Launch leaves saved progress
        // alone.
        PlayerPrefs.SetInt("TotalEarning", 5000);
        Garage.Launch("abc123");
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal("abc123", PlayerPrefs.GetString("GameId"));
    }

    [Fact]
    public void GarageOpensOnTheSavedVehicleWithItsLocks()
    {
        Garage garage = Open(("TotalEarning", 5000), ("Total_XP", 40));
        Assert.All(garage.selection.Spawnablevehicle, v => Assert.Equal(new Vector3(0, 0, 10), v.transform.position));
        Assert.Equal(new[] { true, false, false, false, false }, Active(garage.selection.Spawnablevehicle));
        // Vehicle 0 costs 0 and is open, so Play shows; as the first vehicle it shows Right but
        // not Left.
        Assert.Equal("vehicle 0 at (0, 0, 10) | price $0 | earning 5000 | xp 40 | shown: Play Right | scene: -", garage.Screen());

        // A saved ActiveIndex of 2 opens on vehicle 2, which is not bought, so Lock and Buy show
        // instead of Play.
        garage = Open(("ActiveIndex", 2));
        Assert.Equal(new[] { false, false, true, false, false }, Active(garage.selection.Spawnablevehicle));
        Assert.Contains("shown: Lock Buy Right |", garage.Screen());
    }

    [Fact]
    public void BrowsingShowsOneVehicleAndClampsAtBothEnds()
    {
        Garage garage = Open();
        garage.Press("previous");
        Assert.StartsWith("vehicle 0 at (0, 0, 10) | price $0 |", garage.Screen());
        Assert.DoesNotContain("Left", garage.Screen());
        // Five steps from vehicle 0 would pass the end; the expected flags show browsing stops at
        // vehicle 4.
        for (int i = 0; i < 5; i++)
        {
            garage.Press("next");
        }
        Assert.Equal(new[] { false, false, false, false, true }, Active(garage.selection.Spawnablevehicle));
        Assert.Equal(new[] { false, false, false, false, true }, Active(garage.selection.Specifications));
        Assert.Equal("vehicle 4 at (0, 0, 10) | price $4000 | earning 0 | xp 0 | shown: Lock Buy Left | scene: -", garage.Screen());
        garage.Press("previous");
        Assert.Equal(new[] { false, false, false, true, false }, Active(garage.selection.Specifications));
        Assert.Contains("price $3000 | earning 0 | xp 0 | shown: Lock Buy Left Right |", garage.Screen());

        // Browsing steps from the vehicle saved by the last Play, not from the first one.
        garage = Open(("ActiveIndex", 3));
        garage.Press("next");
        Assert.StartsWith("vehicle 4 ", garage.Screen());
        garage.Press("previous");
        Assert.StartsWith("vehicle 3 ", garage.Screen());
    }

    [Fact]
    public void SelectShowsThatVehicleAndNextStepsFromIt()
    {
        Garage garage = Open();
        // Select takes the vehicle's index in Spawnablevehicle, counting from 0.
        garage.Press("select 3");
        Assert.Equal(new[] { false, false, false, true, false }, Active(garage.selection.Spawnablevehicle));
        garage.Press("next");
        Assert.StartsWith("vehicle 4 ", garage.Screen());
    }

    [Fact]
    public void PlayLoadsTheLevelsAfterTwoSecondsEvenWhenTimeWasStopped()
    {
        // Time.timeScale is 0 before the garage opens, yet the expected load still comes after two
        // seconds of frames.
        Time.timeScale = 0;
        // Vehicle2 marks vehicle 1 as bought: the buying test below finds that key set after
        // buying the vehicle one step after vehicle 0.
        Garage garage = Open(("Vehicle2", 1));
        garage.Press("next");
        garage.Press("play");
        // Press already ran 0.1 s after play, so this checks at 1.9 s of frames, before the load
        // is due.
        Garage.Run(1.8f);
        Assert.False(garage.selection.LoadingPanel.activeSelf);
        Assert.Null(SceneManager.lastRequested);
        Garage.Run(0.2f);
        Assert.True(garage.selection.LoadingPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ActiveIndex"));
        Assert.Equal("Level_Selection", SceneManager.lastRequested);

        // A locked vehicle is not played: the purchase is tried instead.
        garage = Open();
        garage.Press("next");
        garage.Press("play");
        Garage.Run(2);
        Assert.Contains("shown: Lock Buy Left Right InsufficientCash | scene: -", garage.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("ActiveIndex"));
    }

    [Fact]
    public void BuyingTakesThePriceOrShowsInsufficientCash()
    {
        Garage garage = Open(("TotalEarning", 5000));
        garage.Press("next");
        // 5000 minus vehicle 1's price of 1000 leaves the earning of 4000 checked next.
        garage.Press("buy");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
        Assert.Contains("earning 4000 | xp 0 | shown: Play Left Right |", garage.Screen());

        garage = Open(("TotalEarning", 500));
        garage.Press("next");
        garage.Press("buy");
        Assert.Contains("earning 500 | xp 0 | shown: Lock Buy Left Right InsufficientCash |", garage.Screen());
        // 2.5 s plus the 0.1 s Press adds is enough for the InsufficientCash panel to hide again.
        garage.Press("wait 2.5");
        Assert.Contains("earning 500 | xp 0 | shown: Lock Buy Left Right |", garage.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
    }

    [Fact]
    public void BackAsksForTheMainMenu()
    {
        Open().Press("back");
        Assert.Equal("MainMenu", SceneManager.lastRequested);
    }

    [Fact]
    public void VehicleReturnsToItsStartSpotOnResetAndWhenBrowsedAway()
    {
        Garage garage = Open();
        // Move sets the shown vehicle's position directly; reset brings it back to the spawn point
        // at (0, 0, 10).
        garage.Press("move 1 2 3");
        garage.Press("reset");
        Assert.StartsWith("vehicle 0 at (0, 0, 10) |", garage.Screen());
        garage.Press("move 5 5 5");
        // Browsing away from a moved vehicle puts it back at its start spot, even though it is no
        // longer shown.
        garage.Press("next");
        Assert.Equal(new Vector3(0, 0, 10), garage.selection.Spawnablevehicle[0].transform.position);
    }

    [Fact]
    public void UnderlineCopiesTheTitleWithUnderscores()
    {
        Garage garage = Open();
        Text copy = garage.Underline;
        Assert.Same(garage.title.transform.parent, copy.transform.parent);
        Assert.Equal(garage.title.transform.localScale, copy.transform.localScale);
        Assert.Equal(garage.title.rectTransform.sizeDelta, copy.rectTransform.sizeDelta);
        // Each letter of "GARAGE\nSELECT" becomes an underscore and the line break stays, giving
        // six underscores on each line.
        Assert.Equal("______\n______", copy.text);
        // The copy carries no UnderLine, so it makes no copy of itself in later frames.
        Assert.Null(copy.GetComponent<UnderLine>());
        Garage.Run(1);
        // A second of further frames still leaves only the title and one copy under the canvas.
        Assert.Equal(2, Engine.objects.Count(o => o.GetComponent<Text>() != null && o.transform.parent == garage.title.transform.parent));
    }
}
