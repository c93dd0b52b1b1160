/*
 * Drives the game scene end to end through Play: each test calls Begin to reset the world and
 * saved prefs, ToGame to walk from the menu into a level, then Do to feed player commands before
 * checking CarScript, GameManager.Instance, PlayerPrefs and which objects are shown. Nothing
 * counts until the three-second countdown has passed and Game.isPlaying turns true. A run ends
 * either in a resume dialog offering a video or on an end screen, and ending a run banks coins and
 * best distance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void RunStartsWithTheChosenCarAfterTheCountdown()
    {
        // Car index 2 is made active and owned before the scene starts, so the level should load
        // the MonsterTruck at (0, 1), idle until the countdown ends.
        Begin(() => { PlayerPrefs.SetInt("activeCar", 2); PlayerPrefs.SetInt("car2", 1); });
        CarScript car = ToGame();
        Assert.Equal("MonsterTruck", car.name);
        Assert.Equal(new Vector3(0, 1), car.transform.position);
        Assert.False(Game.isPlaying);
        Do("wait 3");
        Assert.True(Game.isPlaying);
    }

    [Fact]
    public void PedalsDriveForwardAndBackAndBurnFuel()
    {
        Begin();
        CarScript car = ToGame();
        // Half a second of gas leaves the car in turbo. Two more seconds turn it off, take the car
        // past x 5 and burn fuel below 100.
        Do("wait 3", "gas 0.5");
        Assert.True(car.isTurbo);
        Do("gas 2");
        Assert.False(car.isTurbo);
        Assert.True(car.transform.position.x > 5);
        Assert.True(car.fuel < 100);
        // Game.totlaDistance must match the car's x to one decimal place.
        Assert.Equal(car.transform.position.x, Game.totlaDistance, 1);
        Do("brake 6");
        Assert.True(car.physicsBody.velocity.x < 0);
    }

    [Fact]
    public void TouchDrawsALineAndANewTouchRemovesTheOld()
    {
        Begin();
        ToGame();
        // The hand hint is up before any touch, and a touch during the countdown draws no Line.
        Assert.True(Shown("HandHint"));
        Do("touch 100 100");
        Assert.Null(Find<Line>());
        // After the countdown a touch starts one Line with a single point, puts every collider
        // point at the origin and hides the hint.
        Do("wait 3", "lift", "touch 100 100");
        Line line = Find<Line>();
        Assert.Equal(1, line.lineRenderer.positionCount);
        Assert.All(line.edgeCol.points, p => Assert.Equal(Vector2.zero, p));
        Assert.False(Shown("HandHint"));
        // A one-pixel drag adds no point. The drag to x 200 adds a second one, whose x span equals
        // the 100-pixel move times 2·orthographicSize/480, to two decimals.
        Do("drag 101 100");
        Assert.Equal(1, line.lineRenderer.positionCount);
        Do("drag 200 150");
        Assert.Equal(2, line.edgeCol.points.Length);
        Assert.Equal(100 * 2 * Camera.main.orthographicSize / 480, line.edgeCol.points[1].x - line.edgeCol.points[0].x, 2);

        // A new touch deactivates the old line's DestroyPath at once. After 2.5 seconds the old
        // line is destroyed and only the new one is left.
        Do("lift", "touch 300 300");
        Assert.False(line.GetComponent<DestroyPath>().isActive);
        Do("wait 2.5");
        Assert.Single(Object.FindObjectsOfType<Line>());
        Assert.False(line);
    }

    [Fact]
    public void PickupsCountOnlyDuringARun()
    {
        Begin();
        CarScript car = ToGame();
        // A coin hit before the countdown ends is ignored, and two Coin1 hits during the run add
        // only one coin.
        Do("hit Coin1");
        Assert.Equal(0, Game.totlaCoins);
        Do("wait 3", "hit Coin1", "hit Coin1");
        Assert.Equal(1, Game.totlaCoins);
        // FuelCan raises fuel from 30 to 80 and disappears, and Nitro turns turbo on.
        car.fuel = 30;
        Do("hit FuelCan");
        Assert.Equal(80, car.fuel);
        Assert.False(Shown("FuelCan"));
        Do("hit Nitro");
        Assert.True(car.isTurbo);
    }

    [Fact]
    public void OutOfFuelOffersAVideoThenBanksTheRun()
    {
        Begin();
        CarScript car = ToGame();
        Do("wait 3", "hit Coin1", "gas 2");
        // With 0.1 fuel the car runs dry and is stopped, and the dialog reads Out of Fuel. The
        // video refuels to 100 and resumes with the controls shown.
        car.fuel = 0.1f;
        Do("gas 0.5", "wait 3");
        Assert.Equal(Vector2.zero, car.physicsBody.velocity);
        Assert.Contains("Out of Fuel", Text("ResumeMessage"));
        Do("click ResumeWithCashVideo");
        Assert.True(Game.isPlaying);
        Assert.Equal(100, car.fuel);
        Assert.True(Shown("PlayControls"));

        car.fuel = 0.1f;
        // Running dry again and waiting ends on FuelOverScreen, with the one coin banked, the
        // distance saved as best and time frozen at scale 0.
        Do("gas 0.5", "wait 3", "wait 6");
        Assert.True(Shown("FuelOverScreen"));
        Assert.Equal(1, Coins);
        Assert.Equal(Game.totlaDistance, PlayerPrefs.GetFloat("MAX_DISTANCE"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CrashOffersAVideoForANewCarThenBanksTheRun()
    {
        // A saved best of 1000 beats this short run, so it must survive banking at the end.
        Begin(() => PlayerPrefs.SetFloat("MAX_DISTANCE", 1000));
        CarScript wreck = ToGame();
        // Hitting Toto crashes the car. The video puts a new CarScript at the wreck's position,
        // destroys the wreck and hides MiniCamera.
        Do("wait 3", "hit Coin1", "gas 1", "hit Toto", "wait 15");
        Assert.Contains("toto CRASHED", Text("ResumeMessage"));
        Do("click ResumeWithCashVideo", "wait 0.1");
        CarScript car = Find<CarScript>();
        Assert.NotSame(wreck, car);
        Assert.False(wreck);
        Assert.Equal(wreck.transform.position, car.transform.position);
        Assert.True(Game.isPlaying);
        Assert.False(Shown("MiniCamera"));

        Do("gas 1", "hit Hurdle", "wait 25");
        Assert.True(Shown("CrashScreen"));
        Assert.Equal(1, Coins);
        Assert.Equal(1000, PlayerPrefs.GetFloat("MAX_DISTANCE"));
    }

    [Fact]
    public void WithoutAVideoTheDialogGoesStraightToTheEndScreen()
    {
        // With ADS_FILL set to none no video is available, so a crash skips ResumeDialog.
        Begin(adsFill: "none");
        ToGame();
        Do("wait 3", "hit Hurdle", "wait 15");
        Assert.True(Shown("CrashScreen"));
        Assert.False(Shown("ResumeDialog"));
    }

    [Fact]
    public void FinishOpensTheNextLevelAndPaysTheBonusOnce()
    {
        Begin(() => PlayerPrefs.SetInt("coins", 10));
        ToGame();
        // Starting from 10 coins, the finish saves level 1 and pays a bonus of 150 to 499 plus the
        // coin, so a bonus of 200 gives 211. A second Finish hit pays nothing.
        Do("wait 3", "hit Coin1", "gas 1", "hit Finish", "wait 5");
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.True(Shown("LevelComplete"));
        int bonus = int.Parse(Text("Bonus"));
        Assert.InRange(bonus, 150, 499);
        Assert.Equal(10 + bonus + 1, Coins);
        Assert.Equal(Game.totlaDistance, PlayerPrefs.GetFloat("MAX_DISTANCE"));
        Do("hit Finish");
        Assert.Equal(10 + bonus + 1, Coins);
    }

    [Fact]
    public void PauseResumeHomeAndRetry()
    {
        Begin();
        ToGame();
        Do("wait 3", "click Pause");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[ads] banner shown", output.ToString());
        Do("click Resume");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);

        // After a crash the distance is saved. Retry reloads Game, and Pause then Home loads
        // MainMenu.
        Do("gas 1", "hit Hurdle", "wait 30");
        Assert.Equal(Game.totlaDistance, PlayerPrefs.GetFloat("MAX_DISTANCE"));
        Do("click Retry", "wait 0.1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Shown("PlayControls"));
        Do("wait 3", "click Pause", "click Home", "wait 0.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BombHidesAndGoesBackTrackPiecesMoveOncePerPass()
    {
        Begin();
        ToGame();
        Do("wait 3");
        GameObject bomb = GameObject.Find("Bomb");
        // A bomb moved to (75, 5) is hidden when hit and sent to (70, 1).
        bomb.transform.position = new Vector3(75, 5);
        Do("hit Bomb");
        Assert.False(bomb.activeSelf);
        Assert.Equal(new Vector3(70, 1), bomb.transform.position);

        // Two gate hits in a row move Track1 only once, ending at x 2063.
        Do("hit Track1Gate", "hit Track1Gate");
        Assert.Equal(2063, GameObject.Find("Track1").transform.position.x);
    }
}
