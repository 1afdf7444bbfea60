/*
 * Loads the game scene level by level and checks the goat's rules: stats read from and written to
 * PlayerPrefs, joystick movement, jumping, eating, butting creatures and people, each level's win
 * counter, state changes, the XP shop and the bars. Each test seeds PlayerPrefs first and then
 * starts a level with the base class's Play, which reads LevelCurrent. Time moves only when frames
 * are stepped, so every wait below is a frame count. Reach and Butt are used as a pair: Reach
 * steers until the goat touches the target, and Butt attacks and waits.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoatTests : SceneTest
{
    /// <summary>
    /// Attacks once and then steps 40 frames, so the checks that follow see the result of the
    /// attack.
    /// </summary>
    static void Butt()
    {
        PC.PlayerAttack();
        Frames(40);
    }

    [Fact]
    public void LevelStartLoadsStatsMissionStartPointTutorAndTrash()
    {
        PlayerPrefs.SetInt("PHEALTH", 30);
        PlayerPrefs.SetInt("PENERGY", 60);
        PlayerPrefs.SetInt("PFOOD", 35);
        PlayerPrefs.SetInt("LevelCurrent", 1);
        // Loading the scene directly, instead of through Play, leaves level 1 paused with its
        // tutorial shown.
        Host.Load("game");
        Host.Step();
        Assert.Equal(GameManager.GameState.Pause, GM.gameState);
        // The bars show the saved values unchanged, even health 30, which is below nothing here
        // since the floors only apply when stats are saved.
        Assert.Equal(new[] { 30, 60, 35 }, new[] { PC.barHealth.pcur, PC.barEnergy.pcur, PC.barFood.pcur });
        Assert.Equal("FIND AND EAT 5 APPLES", Get<Text>("TEXTMISS").text);
        Assert.Equal(Find("L1TR").transform.position, PC.player.transform.position);
        Assert.NotNull(Find("TUTOR1"));
        // No object carries the TR tag, even though the TRASH object exists.
        Assert.Empty(GameObject.FindGameObjectsWithTag("TR"));
        Assert.NotNull(Find("TRASH"));

        // Level 2 is already playing after Play. It moves the goat to its own start point and
        // removes the level 1 tutorial.
        Play(2);
        Assert.Equal(GameManager.GameState.Play, GM.gameState);
        Assert.Equal("HEAD BUTT 1 PEOPLE", Get<Text>("TEXTMISS").text);
        Assert.Equal(Find("L2TR").transform.position, PC.player.transform.position);
        Assert.Null(Find("TUTOR1"));
    }

    [Fact]
    public void TheJoystickTurnsRunsAndBacksUp()
    {
        Play(2);
        GM.SetJoy(new Vector2(0, 1));
        Frames(30);
        float run = PC.player.transform.position.z;
        Assert.InRange(run, 4.5f, 5f);
        // Run speed is energy over 17 plus 5, so energy 85 gives 10.
        Assert.Equal(PC.energyCurrent / 17f + 5, PC.runSpeed);
        Assert.Equal(0.1f, Get<GUITexture>("SingleJoyBack").color.a);
        Assert.True(Get<Animation>("Goat").IsPlaying("Run"));
        GM.SetJoy(new Vector2(0, -1));
        Frames(30);
        // Backing up for the same 30 frames undoes about half the run. For example, a run to z 4.8
        // must end within 0.2 of 2.4.
        Assert.InRange(PC.player.transform.position.z, run / 2 - 0.2f, run / 2 + 0.2f);
        GM.SetJoy(new Vector2(1, 0));
        Frames(15);
        // Fifteen frames of full right input turn the goat about 60 degrees, roughly 4 degrees a
        // frame.
        Assert.InRange(PC.player.transform.rotation.eulerAngles.y, 59, 61);
        GM.SetJoy(new Vector2(0, 0));
        Frames(2);
        // Once the stick is released, the backdrop drops from alpha 0.1 to invisible.
        Assert.Equal(0f, Get<GUITexture>("SingleJoyBack").color.a);
        Assert.True(Get<Animation>("Goat").IsPlaying("Idle"));
    }

    [Fact]
    public void AJumpPlaysItsSoundAndThrowsTheGoatOnce()
    {
        Play(2);
        PC.PlayerJump();
        // The jump sound starts inside the call, before any frame is stepped.
        Assert.True(Get<AudioSource>("soundJump").isPlaying);
        Frames(1);
        Vector3 throwVelocity = PC.player.GetComponent<Rigidbody>().velocity;
        Assert.True(throwVelocity.y > 0 && throwVelocity.z > 0);
        Frames(1);
        // One frame later the upward speed has already fallen, so the throw is a single impulse
        // and not a push every frame.
        Assert.True(PC.player.GetComponent<Rigidbody>().velocity.y < throwVelocity.y);
        Assert.True(PC.player.transform.position.y > 0);
        Frames(120);
        // After 120 more frames the goat is back at exactly height 0.
        Assert.Equal(0f, PC.player.transform.position.y);
    }

    [Fact]
    public void EatingApplesMedKitsAndRatFood()
    {
        Play(3);
        GameObject medKit = Find("MedKit");
        Reach(medKit);
        Frames(20);
        // Unity's == reports a destroyed object as null, so this checks that the medkit was
        // removed within 20 frames.
        Assert.True(medKit == null);
        Assert.True(Get<AudioSource>("soundHealth").isPlaying);
        Frames(60);

        GameObject apple = Find("Apple");
        Reach(apple);
        Frames(1);
        // Touching an apple only offers the food button; the apple is actually eaten by
        // PlayerFood.
        Assert.True(PC.btnFood.activeSelf);
        int health = PC.healthCurrent, food = PC.foodCurrent;
        PC.PlayerFood();
        Frames(1);
        Assert.True(apple == null);
        // An apple gives 5 health and 10 food and adds 1 to counter_CabbageEat, which is level 1's
        // goal counter.
        Assert.Equal(new[] { health + 5, food + 10, 1 }, new[] { PC.healthCurrent, PC.foodCurrent, PC.counter_CabbageEat });
        Assert.False(PC.btnFood.activeSelf);
        Frames(60);

        GameObject ratFood = Find("RatFood");
        Reach(ratFood);
        Frames(1);
        Assert.True(PC.counterRatEat > 0);
        PC.PlayerFood();
        Frames(1);
        Assert.True(ratFood == null);
        // Rat food is eaten the same way but leaves the apple count at 1.
        Assert.Equal(1, PC.counter_CabbageEat);
    }

    [Fact]
    public void ButtedCreaturesDieForXPAndADeadBirdTurnsToFood()
    {
        Play(3);
        BotController dog = Get<BotController>("Dog"), bird = Get<BotController>("Bird");
        // With 10 health the first butt takes 5, so the dog survives and needs a second butt.
        dog.healthCurrent = 10;
        Reach(dog.gameObject);
        Butt();
        Assert.Equal(5, dog.healthCurrent);
        Reach(dog.gameObject);
        int xp = GM.playerInfo.XP;
        Butt();
        Assert.True(dog.isded);
        // The kill pays 100 XP and is counted once in counterDog.
        Assert.Equal(xp + 100, GM.playerInfo.XP);
        Assert.Equal(1, PC.counterDog);

        bird.healthCurrent = 5;
        Reach(bird.gameObject);
        Butt();
        // A bird killed by a butt is retagged as food instead of being removed.
        Assert.Equal("food", bird.tag);
        Assert.Equal(1, PC.counterBird);
        // After 1500 frames both bodies have been destroyed.
        Frames(25 * 60);
        Assert.True(dog == null && bird == null);
    }

    [Fact]
    public void PolicemenFightBackOthersRunAwayAndEachIsCountedOnce()
    {
        Play(6);
        ManAI police = Get<ManAI>("Police1"), man = Get<ManAI>("Man7");
        Reach(police.gameObject);
        Butt();
        // Only the policeman ends in state 2; the ordinary man below ends in state 1.
        Assert.Equal(2, police.state);
        Assert.Equal(100, GM.playerInfo.XP);
        Assert.Equal(new[] { 1, 1 }, new[] { PC.counter_PoliceButt, PC.counter_PeopleButt });
        Assert.True(Get<AudioSource>("soundOuch").isPlaying);
        int health = PC.healthCurrent;
        // Over 600 frames the policeman lowers the goat's health.
        Frames(600);
        Assert.True(PC.healthCurrent < health);

        Vector3 manStart = man.transform.position;
        Reach(man.gameObject);
        Butt();
        Assert.Equal(1, man.state);
        Assert.Equal(5, man.healthCurrent);
        // The man moves more than a unit away after the butt, so Reach has to chase him.
        Assert.True(Vector3.Distance(manStart, man.transform.position) > 1);
        Reach(man.gameObject);
        Butt();
        // He is counted once even though he is butted twice: 1 from the policeman plus 1 gives 2.
        // His death adds another 100 XP.
        Assert.Equal(2, PC.counter_PeopleButt);
        Assert.Equal(200, GM.playerInfo.XP);
        Assert.Equal(1, PC.counter_PeopleKill);
    }

    [Fact]
    public void KillingTheHippieCountsAKillAndWinsLevelFive()
    {
        Play(5);
        ManAI hippie = Get<ManAI>("hippie");
        Reach(hippie.gameObject);
        Butt();
        Reach(hippie.gameObject);
        PC.PlayerAttack();
        Frames(2);
        // One hippie kill raises both the general and the hippie kill counters but not the emo
        // one, and it meets level 5's goal of 1.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { PC.counter_PeopleKill, PC.counter_HippieKill, PC.counter_EmoKill });
        Assert.Equal(GameManager.GameState.Win, GM.gameState);
    }

    [Fact]
    public void AHydrantButtedTwiceCountsOnceAndGravesCountApart()
    {
        Play(7);
        GameObject hydrant = Find("Hydrant1");
        Reach(hydrant);
        Butt();
        Reach(hydrant);
        Butt();
        // A second butt on the same hydrant leaves the count at 1.
        Assert.Equal(1, PC.counter_CrashHydrant);
        Reach(Find("Grave1"));
        Butt();
        // A grave counts in counter_Mogil and does not touch the hydrant count.
        Assert.Equal(new[] { 1, 1 }, new[] { PC.counter_CrashHydrant, PC.counter_Mogil });
    }

    [Fact]
    public void HungerKillsAndTheLevelIsLostWithStatsSetTo25()
    {
        PlayerPrefs.SetInt("PHEALTH", 1);
        PlayerPrefs.SetInt("PFOOD", 1);
        Play(2);
        // After 300 frames food is still 1, and within 70 more frames hunger ends the level.
        Frames(5 * 60);
        Assert.Equal(1, PC.foodCurrent);
        Frames(70);
        Assert.Equal(GameManager.GameState.Lose, GM.gameState);
        Assert.True(Find("LoseScreen").activeSelf);
        Assert.False(Find("GameScreen").activeSelf);
        Assert.True(Get<AudioSource>("soundCity").mute && !Get<AudioSource>("soundCity").isPlaying);
        Assert.True(Get<AudioSource>("soundDeath").isPlaying);
        GM.LevelRestart();
        Frames(1);
        // Restarting after a loss saves 25 health, 25 food and 50 energy.
        Assert.Equal(new[] { 25, 25, 50 }, new[] { PlayerPrefs.GetInt("PHEALTH"), PlayerPrefs.GetInt("PFOOD"), PlayerPrefs.GetInt("PENERGY") });
    }

    [Fact]
    public void FiveApplesWinLevelOneWithThreeStarsAndCarryTheStats()
    {
        Play(1);
        // Each pass reaches whichever apple Find returns, eats it and waits 65 frames. Five apples
        // meet level 1's goal.
        for (int i = 0; i < 5; i++)
        {
            Reach(Find("Apple"));
            Frames(1);
            PC.PlayerFood();
            Frames(65);
        }
        Assert.Equal(GameManager.GameState.Win, GM.gameState);
        Assert.True(Find("WinScreen").activeSelf);
        Assert.False(Find("GameMenu").activeSelf);
        Assert.True(Get<AudioSource>("soundWin").isPlaying);
        Assert.Equal("star3", Find("WinScreen").transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
        int health = PC.barHealth.pcur;
        // On the win screen the evolve bar matches the health bar.
        Assert.Equal(health, PC.barHealthE.pcur);
        GM.LevelNext();
        Frames(1);
        // LevelNext saves level 2 as current and level 1 as ended, and carries the health over.
        Assert.Equal(new[] { 2, 1, health }, new[] { PlayerPrefs.GetInt("LevelCurrent"), PlayerPrefs.GetInt("LevelEnded"), PC.barHealth.pcur });
    }

    [Fact]
    public void EachLevelIsWonOnItsOwnGoalAndNotBefore()
    {
        // Entry i-1 of each array belongs to level i. Level 3, for example, needs
        // counter_PeopleButt at 4: a value of 3 keeps Play and 4 gives Win.
        string[] counters = { "counter_CabbageEat", "counter_PeopleButt", "counter_PeopleButt", "counter_PoliceButt", "counter_HippieKill",
            "counter_PeopleKill", "counter_CrashHydrant", "counter_EmoKill", "counter_Mogil", "counter_PeopleKill" };
        int[] goals = { 5, 1, 4, 3, 1, 10, 10, 1, 10, 150 };
        for (int level = 1; level <= 10; level++)
        {
            Play(level);
            // Reflection is used because each level reads a different public field of
            // PlayerController.
            FieldInfo counter = typeof(PlayerController).GetField(counters[level - 1]);
            counter.SetValue(PC, goals[level - 1] - 1);
            Frames(1);
            Assert.Equal(GameManager.GameState.Play, GM.gameState);
            counter.SetValue(PC, goals[level - 1]);
            Frames(1);
            Assert.Equal(GameManager.GameState.Win, GM.gameState);
        }
    }

    [Fact]
    public void SavedStarsAreNeverLoweredAndSavedStatsHaveFloors()
    {
        PlayerPrefs.SetInt("lvl2", 4);
        Play(2);
        // Winning level 2 must not overwrite the higher saved rating of 4.
        PC.WINWIN();
        Assert.Equal(4, PlayerPrefs.GetInt("lvl2"));
        GM.playerInfo.PHEALTH = 10;
        GM.playerInfo.PENERGY = 30;
        GM.playerInfo.PFOOD = 5;
        GM.LoadMenu();
        // LoadMenu raises each stat to its floor: health 10 to 25, energy 30 to 50 and food 5 to
        // 25.
        Assert.Equal(new[] { 25, 50, 25 }, new[] { PlayerPrefs.GetInt("PHEALTH"), PlayerPrefs.GetInt("PENERGY"), PlayerPrefs.GetInt("PFOOD") });
    }

    [Fact]
    public void EvolvingBuysStatsWithXPUnlessXPIsShortOrTheBarIsFull()
    {
        PlayerPrefs.SetInt("XP", 120);
        PlayerPrefs.SetInt("PENERGY", 100);
        Play(2);
        Reach(Find("Man2"));
        // Butting Man2 meets level 2's goal of one butted person, and XP goes from 120 to 170.
        Butt();
        Assert.Equal(GameManager.GameState.Win, GM.gameState);
        Assert.Equal(170, GM.playerInfo.XP);
        PC.BuyXP("energy");
        // With the energy bar full, the energy buy is refused and XP stays at 170.
        Assert.Equal(170, GM.playerInfo.XP);
        int health = PC.barHealthE.pcur;
        PC.BuyXP("health");
        // A health buy costs 50 XP and adds 5 to both the bar and the saved health.
        Assert.Equal(new[] { 120, health + 5, health + 5 }, new[] { GM.playerInfo.XP, PC.barHealthE.pcur, GM.playerInfo.PHEALTH });
        PC.BuyXP("food");
        PC.BuyXP("health");
        Assert.Equal(20, GM.playerInfo.XP);
        // The food buy takes XP from 120 to 20, and the health buy after it changes nothing. The
        // label shows the 20 XP left.
        Assert.Equal(health + 5, PC.barHealthE.pcur);
        Assert.Equal("XP 20", PC.evolveXP.text);
    }

    [Fact]
    public void StatesPauseAndResumeAndTheSpeedIsSet()
    {
        Play(2);
        foreach (string state in new[] { "Pause", "Win", "Lose", "Play" })
        {
            GM.ChangeState(state);
            Assert.Equal(state, GM.gameState.ToString());
            // timeScale is 1 only in Play and 0 in every other state.
            Assert.Equal(state == "Play" ? 1 : 0, Time.timeScale);
        }
        GM.ChangeState("Dance");
        Assert.Equal(GameManager.GameState.Play, GM.gameState);
        // An unknown state name keeps the current state and prints a message.
        Assert.Contains("STATE NOT FOUND!", Printed);
        GM.SetPlaySpeed(2);
        Frames(1);
        // Play speed 2 doubles deltaTime to 2/60, about 0.03333, compared to five places.
        Assert.Equal(2f / 60, Time.deltaTime, 5);
    }

    [Fact]
    public void LevelButtonsRestartGoOnAndLeaveForTheMenu()
    {
        Play(4);
        GameManager old = GM;
        GM.ChangeState("Pause");
        GM.LevelRestart();
        Frames(1);
        // Restart destroys the old manager.
        Assert.True(old == null);
        // Restart keeps level 4 and sets timeScale back to 1 after the pause.
        Assert.Equal(new[] { 4, 1 }, new[] { PlayerPrefs.GetInt("LevelCurrent"), (int)Time.timeScale });
        GM.LevelNext();
        Frames(1);
        // LevelNext loads level 5, whose mission is the hippie.
        Assert.Equal("FIND AND KILL HIPPIE", Get<Text>("TEXTMISS").text);
        GM.LoadMenu();
        Frames(1);
        // LoadMenu clears param_level and opens the main panel.
        Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
        Assert.Equal(0f, Get<MenuManager>("MenuManager").MainMenu.anchoredPosition.y);
    }

    [Fact]
    public void BarsClampTheirValueIgnoreANonPositiveMaxAndScaleTheIndicator()
    {
        Play(2);
        Bar bar = PC.barHealthE;
        bar.SetMax(0);
        bar.SetMax(-5);
        // SetMax ignores 0 and -5, so the maximum stays at 100.
        Assert.Equal(100, bar.pmax);
        bar.SetMax(50);
        bar.SetCurrent(80);
        // A current of 80 is clamped to the maximum of 50, and the indicator is full.
        Assert.Equal(50, bar.pcur);
        Assert.Equal(1f, bar.BarIndicator.transform.localScale.x);
        bar.SetCurrent(-3);
        Assert.Equal(0, bar.pcur);
        bar.SetCurrent(20);
        // The indicator scale is current over max: 20/50 = 0.4.
        Assert.Equal(0.4f, bar.BarIndicator.transform.localScale.x, 5);
        Assert.Equal(Color.red, PC.barHealth.BarIndicator.GetComponent<Image>().color);
    }
}
