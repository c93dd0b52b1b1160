/*
 * Checks the garage and level selection scenes through Play's commands: choosing and buying cars,
 * buying upgrades, and opening and picking levels. Results are read back from PlayerPrefs keys
 * such as activeCar, carN, coins and currentLevel, from button interactability and from
 * LevelSelection.Levelselected.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play
{
    [Fact]
    public void CarsWrapAreRememberedAndSoldForCoins()
    {
        // Only car 2 is owned. One PreviousCar step selects index 2, shown as Car3. Two NextCar
        // steps wrap through 0 to the unowned index 1, which disables Play.
        Begin(() => PlayerPrefs.SetInt("car2", 1));
        Do("click Garage", "wait 0.5", "click PreviousCar");
        Assert.Equal(2, PlayerPrefs.GetInt("activeCar"));
        Assert.True(Shown("Car3"));
        Assert.True(Find<Button>("Play").interactable);
        Do("click NextCar", "click NextCar");
        Assert.Equal(1, PlayerPrefs.GetInt("activeCar"));
        Assert.False(Find<Button>("Play").interactable);

        // With no coins the purchase fails and writes no car1 key. With 600 coins it costs 500,
        // leaving 100, and it saves car1, enables Play and hides BuyCar.
        Do("click BuyCar");
        Assert.True(Shown("NotEnoughCash"));
        Assert.False(PlayerPrefs.HasKey("car1"));

        PlayerPrefs.SetInt("coins", 600);
        Do("click OK", "click BuyCar");
        Assert.Equal(100, Coins);
        Assert.True(PlayerPrefs.HasKey("car1"));
        Assert.True(Find<Button>("Play").interactable);
        Assert.False(Shown("BuyCar"));
    }

    [Fact]
    public void UpgradesCostCoinsUpToTheTenthLevel()
    {
        // The first engine upgrade takes 100 of 4500 coins and shows 2/10 with 200$ next. The
        // eight after it take the remaining 4400, which fits costs of 200 through 900, and end at
        // 10/10 with the button off and the cost hidden.
        Begin(() => PlayerPrefs.SetInt("coins", 4500));
        Do("click Garage", "wait 0.5", "click UpgradeEngine");
        Assert.Equal(4400, Coins);
        Assert.Equal("2/10", Text("EngineLevel"));
        Assert.Equal("200$", Text("EngineCost"));
        for (int i = 0; i < 8; i++) Do("click UpgradeEngine");
        Assert.Equal(0, Coins);
        Assert.Equal("10/10", Text("EngineLevel"));
        Assert.False(Find<Button>("UpgradeEngine").interactable);
        Assert.False(Shown("EngineCost"));

        // At zero coins a fuel upgrade only shows NotEnoughCoinsForUpgrade, leaving the level at
        // 1/10 and no fuelUpgrade key.
        Do("click UpgradeFuel");
        Assert.True(Shown("NotEnoughCoinsForUpgrade"));
        Assert.Equal("1/10", Text("FuelLevel"));
        Assert.False(PlayerPrefs.HasKey("fuelUpgrade"));
    }

    [Fact]
    public void LevelSelectionOpensSavedLevelsAndLoadsTheGame()
    {
        // Saved level 3 opens Level1 to Level4. The locked Level5 leaves Levelselected at 0, and
        // Level4 sets it to 3, moving the glow from Glow1 to Glow4.
        Begin(() => PlayerPrefs.SetInt("currentLevel", 3));
        Do("click Garage", "wait 0.5", "click Play", "wait 0.5");
        Assert.Equal("levelSelection", Application.loadedLevelName);
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(i => Find<Button>("Level" + i).interactable));
        Do("click Level5");
        Assert.Equal(0, LevelSelection.Levelselected);
        Do("click Level4");
        Assert.Equal(3, LevelSelection.Levelselected);
        Assert.True(Shown("Glow4"));
        Assert.False(Shown("Glow1"));
        Do("click Back", "wait 0.5");
        Assert.Equal("Garage", Application.loadedLevelName);
        // Start shows LoadingScreen, and Game loads half a second later.
        Do("click Play", "wait 0.5", "click Start");
        Assert.True(Shown("LoadingScreen"));
        Do("wait 0.5");
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void EveryLevelOpensOnceTheLastIsDone()
    {
        // At saved level 15 the Level15 button is open too.
        Begin(() => PlayerPrefs.SetInt("currentLevel", 15));
        Do("click Garage", "wait 0.5", "click Play", "wait 0.5");
        Assert.True(Find<Button>("Level15").interactable);
    }

    [Fact]
    public void LockedButtonsAreTintedWholeAndHintPagesSwap()
    {
        Begin();
        Do("click Garage", "wait 0.5", "click Play", "wait 0.5");
        // A locked button's image and its glow take the button's disabled colour, while Glow1 of
        // the open level stays white. NextHint swaps Hint1 for Hint2.
        Color disabled = Find<Button>("Level2").colors.disabledColor;
        Assert.Equal(disabled, Find<Image>("Level2").color);
        Assert.Equal(disabled, Find<LevelSelection>().glow[1].GetComponent<Image>().color);
        Assert.Equal(Color.white, Find<Image>("Glow1").color);
        Do("click NextHint");
        Assert.True(Shown("Hint2"));
        Assert.False(Shown("Hint1"));
    }
}
