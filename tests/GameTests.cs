/*
 * Drives Program the way its console loop does, then checks scene names, positions, shown text and
 * prefs. The constructor registers the scene builders for every test. A test then usually clears
 * PlayerPrefs, opens a scene with Program.Open and feeds lines to Program.Play, each line being
 * either one frame of input or a count of idle 0.1-second frames. GameObject.All, PlayerPrefs,
 * Time and Application.Quitted are static and shared, so parallel runs are turned off and tests
 * set up the prefs they rely on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Program.Register();
    }

    /// <summary>
    /// First throws when no object has the name; it also matches inactive objects and takes the
    /// earliest created.
    /// </summary>
    static GameObject Find(string name) => GameObject.All.First(g => g.name == name);
    static string Scene => SceneManager.GetActiveScene().name;
    static string Shown(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Play("MoveY=1", 3) gives three input frames, unlike Play("3"), which gives three idle
    /// frames.
    /// </summary>
    static void Play(string line, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Program.Play(line);
        }
    }

    static void At(string name, float x, float z)
    {
        Vector3 p = Find(name).transform.position;
        Assert.Equal(x, p.x, 1);
        Assert.Equal(0, p.y, 1);
        Assert.Equal(z, p.z, 1);
    }

    [Fact]
    public void MenuStartsContinuesAndQuits()
    {
        // AButt keeps the stored MetCoach, AcutalAButt removes it and UButt quits. Quitted is
        // reset at the end because Program.Play runs no frames while it is set.
        PlayerPrefs.SetInt("MetCoach", 1);
        Program.Open("Scenes/MainMenu");
        Play("AButt");
        Assert.Equal("MainWorld", Scene);
        Assert.True(PlayerPrefs.HasKey("MetCoach"));
        Program.Open("Scenes/MainMenu");
        Play("AcutalAButt");
        Assert.Equal("MainWorld", Scene);
        Assert.False(PlayerPrefs.HasKey("MetCoach"));
        Program.Open("Scenes/MainMenu");
        Play("UButt");
        Assert.True(Application.Quitted);
        Application.Quitted = false;
    }

    [Fact]
    public void PlayerWalksTurnsAndComesBackAtTheSavedSpot()
    {
        PlayerPrefs.DeleteAll();
        Program.Open("Scenes/MainWorld");
        Play("MoveY=1");
        At("Player", 0, 2);
        // Ending at (2, 2) means the forward step went along +x: with the stub's yaw at 90,
        // TransformDirection of (0, 0, 1) gives (1, 0, 0).
        Play("RotX=18");
        Play("MoveY=1");
        At("Player", 2, 2);
        PlayerPrefs.SetInt("XLoc", 5);
        PlayerPrefs.SetInt("YLoc", 0);
        PlayerPrefs.SetInt("ZLoc", -4);
        // MainWorld puts the player at the saved XLoc and ZLoc, while the Gym player starts at the
        // origin.
        Program.Open("Scenes/MainWorld");
        At("Player", 5, -4);
        Program.Open("Scenes/Gym");
        At("Player", 0, 0);
    }

    [Fact]
    public void CoachPatrolsAndTalksLineByLine()
    {
        PlayerPrefs.DeleteAll();
        Program.Open("Scenes/MainWorld");
        string[] lines = Find("Coach").GetComponent<NPCLogic>().Lines;
        // Ten frames are one second. A straight walk at the stub agent's default speed of 3.5 per
        // second covers 3.5 at most, so x > 3 needs movement in nearly every frame.
        Play("10");
        float x = Find("CoachBody").transform.position.x;
        Assert.True(x > 3);
        Play("10");
        Assert.True(Find("CoachBody").transform.position.x < x);
        Play("MoveY=-1", 3);
        Play("AButt");
        Play("MoveY=1");
        At("Player", 0, -4);
        Assert.False(Find("TalkBox").activeSelf);
        Play("MoveY=1", 2);
        // At z 0, on the Coach object's spot, the press opens the talk box, and the next move
        // leaves the player where it was.
        Play("AButt");
        Play("MoveY=1");
        At("Player", 0, 0);
        Assert.True(Find("TalkBox").activeSelf);
        Assert.Equal(lines[0], Shown("TalkText"));
        Play("AButt");
        // Each press shows the next line. MetCoach is stored only when the press after the last
        // line closes the box and lets the player move again.
        Play("1");
        Assert.Equal(lines[1], Shown("TalkText"));
        Play("AButt");
        Play("1");
        Assert.Equal(lines[2], Shown("TalkText"));
        Assert.False(PlayerPrefs.HasKey("MetCoach"));
        Play("AButt");
        Play("MoveY=1");
        At("Player", 0, 2);
        Assert.False(Find("TalkBox").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MetCoach", 0));
    }

    [Fact]
    public void SceneShowsWhatHasHappened()
    {
        PlayerPrefs.DeleteAll();
        Program.Open("Scenes/MainWorld");
        Assert.True(Find("Fence").activeSelf);
        Assert.False(Find("Exit").activeSelf);
        PlayerPrefs.SetInt("MetCoach", 1);
        Program.Open("Scenes/MainWorld");
        Assert.False(Find("Fence").activeSelf);
        Assert.True(Find("Exit").activeSelf);
    }

    [Fact]
    public void BrawlerChasesIntoTheMatchAndStaysGoneWhenBeaten()
    {
        PlayerPrefs.DeleteAll();
        Program.Open("Scenes/MainWorld");
        // Seventeen frames of 2 units put the player at z 34, which is 6 from BrawlerBody and
        // inside its radius-8 trigger; ZLoc keeps that spot.
        Play("MoveY=1", 17);
        Play("5");
        Assert.True(Find("BrawlerBody").transform.position.z < 39);
        Play("30");
        Assert.Equal("BattleArea", Scene);
        Assert.Equal("Brawler", PlayerPrefs.GetString("Opponent", ""));
        Assert.Equal(0, PlayerPrefs.GetInt("XLoc", 9));
        Assert.Equal(34, PlayerPrefs.GetInt("ZLoc", 0));
        // A Brawler value of 0 leaves the Brawler inactive after the reload, and walking up again
        // starts no match.
        PlayerPrefs.SetInt("Brawler", 0);
        Program.Open("Scenes/MainWorld");
        Assert.False(Find("Brawler").activeSelf);
        Play("MoveY=1", 17);
        Play("30");
        Assert.Equal(0, Find("Brawler").GetComponent<EnemyNav>().State);
        Assert.Equal("MainWorld", Scene);
    }

    [Fact]
    public void DoorsLeadToOtherScenesAndBack()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("MetCoach", 1);
        Program.Open("Scenes/MainWorld");
        Play("MoveX=0.7", 6);
        Assert.Equal("EndScreen", Scene);
        Program.Open("Scenes/MainWorld");
        Play("MoveX=-0.7", 6);
        Assert.Equal("Gym", Scene);
        Assert.Equal(-10, PlayerPrefs.GetInt("XLoc", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("YLoc", 9));
        Assert.Equal(-3, PlayerPrefs.GetInt("ZLoc", 0));
        Play("MoveY=-0.7", 3);
        Assert.Equal("MainWorld", Scene);
        At("Player", -10, -3);
    }

    [Fact]
    public void MatchIsWonByPunchesAndReturnsToTheWorld()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("Opponent", "Brawler");
        Program.Open("Scenes/BattleArea");
        Combat match = Find("Ring").GetComponent<Combat>();
        Animator enemy = Find("Enemy").GetComponent<Animator>();
        Assert.True(Find("TrashTalk").activeInHierarchy);
        Assert.NotEqual("Trash talk failed", Shown("TrashTalk"));
        Play("Return");
        Assert.False(Find("Displayers").activeSelf);
        Assert.Equal(50, match.EnemyHealth);
        Play("AButt");
        // One punch takes 10 of the 50. After 95 frames the enemy is attacking but the bar still
        // reads 1, and 10 frames later it shows 40 / 50 = 0.8.
        Assert.Equal(40, match.EnemyHealth);
        Play("95");
        Assert.True(enemy.GetBool("IsAttacking"));
        Assert.Equal(1, match.EHealthDis.value);
        Play("10");
        Assert.False(enemy.GetBool("IsAttacking"));
        Assert.Equal(0.8f, match.EHealthDis.value);
        Assert.InRange(match.PlayerHealth, 39, 45);
        Assert.Equal(match.PlayerHealth / 50f, match.PHealthDis.value);
        // Four punches of 10 would cover the remaining 40. The match then ends back in MainWorld
        // with Brawler stored as 0.
        for (int i = 0; i < 4; i++)
        {
            Play("AButt");
            Play("105");
        }
        Assert.Equal("MainWorld", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Brawler", 1));
    }

    [Fact]
    public void EndScreenFadesInThenWipesProgress()
    {
        PlayerPrefs.SetInt("MetCoach", 1);
        Program.Open("Scenes/EndScreen");
        EndScreen end = Find("End").GetComponent<EndScreen>();
        // Fifteen frames are 1.5 seconds, and the expected alphas match the curves evaluated at
        // 1.5: 1, 0.5 and 0.
        Play("15");
        Assert.Equal(1, end.T1.color.a, 2);
        Assert.Equal(0.5, end.T2.color.a, 2);
        Assert.Equal(0, end.T3.color.a, 2);
        Play("50");
        Assert.Equal("MainMenu", Scene);
        Assert.False(PlayerPrefs.HasKey("MetCoach"));
    }
}
