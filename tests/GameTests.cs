/*
 * Plays the example scenes through the stub engine and checks what their scripts do with walking,
 * coins, hand-over of control, shooting, enemies, waves, game over and the menu. Load builds a
 * scene, then Run and Press hold keys for frames of 1/30 s, so 30 frames are one second of game
 * time. Tests read results from named objects, tagged objects and console lines. The player loop,
 * Input and PlayerPrefs are shared statics and each test routes the console into its own writer,
 * so the assembly turns off parallel tests.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects the "sound:" and "animation:" lines that AudioSource.Play and Animator.Play write.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
    }

    /// <summary>
    /// The first of the two frames builds the scene and the second runs every script's Start and
    /// first Update.
    /// </summary>
    static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Run(2);
    }

    /// <summary>
    /// Keys are held for every frame of the run and released after it. Frame stores the held keys
    /// as the previous frame's at its end, so GetKeyDown sees a key only in the run's first frame.
    /// </summary>
    static void Run(int frames, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame(1 / 30f);
        }
        Input.held.Clear();
    }

    /// <summary>
    /// The frame without keys releases the key, so a following Press counts as a new press.
    /// </summary>
    static void Press(KeyCode key)
    {
        Run(1, key);
        Run(1);
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static string Text(string name) => Find<TMP_Text>(name).text;

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static string[] Shown() => new[] { "Menu", "Tutorial", "LevelSelector" }.Where(panel => GameObject.Find(panel) != null).ToArray();

    /// <summary>
    /// 170 frames are about 5.67 s, more than the 150 frames (5 s) after which Shift still keeps
    /// the puzzler in ShiftBeforeTheCooldownKeepsThePuzzler.
    /// </summary>
    static Transform ToShooter()
    {
        Run(170);
        Press(KeyCode.LeftShift);
        // This screen point, at the right edge and halfway up, maps to a point level with the
        // camera centre and to its right, so the shooter aims along +x.
        Input.mousePosition = new Vector3(1920, 540, 0);
        return GameObject.Find("Shooter").transform;
    }

    /// <summary>
    /// Thirty frames are one second, so after walking right the puzzler's x equals its speed: 3.5
    /// on level 1 and 3.7 on level 2.
    /// </summary>
    [Theory]
    [InlineData("Level1", 3.5f)]
    [InlineData("Level2", 3.7f)]
    public void PuzzlerWalksOneAxisAtItsSpeedFacingItsWay(string level, float speed)
    {
        Load(level);
        var puzzler = GameObject.Find("Puzzler").transform;
        Run(30, KeyCode.D);
        Assert.Equal(speed, puzzler.position.x, 1);
        // The puzzler's local up axis, turned by its rotation, points along +x once it has walked
        // right.
        Assert.Equal(1, (puzzler.rotation * new Vector3(0, 1, 0)).x, 2);
        Run(30, KeyCode.DownArrow);
        Assert.Equal(-speed, puzzler.position.y, 1);
    }

    [Fact]
    public void PuzzlerOnADiagonalKeepsItsLastDirection()
    {
        Load("Level1");
        var puzzler = GameObject.Find("Puzzler").transform;
        // Up is held alone for one frame first. The diagonal then adds no x, and 31 frames at 3.5
        // per second give y = 31 × 3.5 / 30 ≈ 3.62.
        Run(1, KeyCode.W);
        Run(30, KeyCode.W, KeyCode.D);
        Assert.Equal(0, puzzler.position.x, 2);
        Assert.Equal(3.6f, puzzler.position.y, 1);
    }

    [Fact]
    public void PuzzlerPicksUpCoinsThatBobAndNewOnesCome()
    {
        Load("Level1");
        Run(3);
        var coin = Tagged("Coin")[0];
        // The score is checked against the number of coins sharing the first coin's spot, since
        // all of them lie under the puzzler.
        int there = Tagged("Coin").Count(c => c.transform.position.Equals(coin.transform.position));
        Assert.Equal(4, Tagged("Coin").Length);
        Assert.NotEqual(0, GameObject.Find("CoinSprite").transform.localPosition.y);
        var puzzler = GameObject.Find("Puzzler").transform;
        // The puzzler stands on the coin for one frame, for the trigger, then moves far away so it
        // touches nothing while new coins come.
        puzzler.position = coin.transform.position;
        Run(1);
        puzzler.position = new Vector3(50, 50, 0);
        Run(4);
        Assert.Equal(there.ToString(), Text("Score"));
        Assert.Contains("sound: CoinPickupSound", output.ToString());
        Assert.Equal(4, Tagged("Coin").Length);
        Assert.DoesNotContain(coin, Tagged("Coin"));
    }

    [Fact]
    public void ShiftHandsControlToTheShooterOnceTheCooldownHasRunAndBackAnyTime()
    {
        Load("Level1");
        var control = Find<ControlAlternation>("ControlAlternation");
        var slider = Find<Slider>("CooldownSlider");
        var shooter = ToShooter();
        Run(30, KeyCode.D);
        // After 30 frames with D held, the disabled puzzler hasn't moved, and the camera, at size
        // 12, follows the shooter to the nearest unit.
        Assert.False(control.puzzlerScript.enabled);
        Assert.Equal(0, control.puzzlerScript.transform.position.x, 2);
        Assert.Equal(12, Camera.main.orthographicSize, 1);
        Assert.Equal(shooter.position.x, Camera.main.transform.position.x, 0);
        Assert.Equal(5.6f, slider.maxValue);
        // The slider may trail the timer by up to 0.05 s, a frame and a half.
        Assert.InRange(slider.value, control.CooldownTimer - 0.05f, control.CooldownTimer);
        Press(KeyCode.LeftShift);
        Assert.True(control.PuzzlerActive);
        Assert.False(control.shooterScript.enabled);
        Assert.InRange(control.CooldownTimer, 0, 0.1f);
        Assert.Contains("sound: ToShooterSound", output.ToString());
        Assert.Contains("sound: ToPuzzlerSound", output.ToString());
    }

    [Fact]
    public void ShiftBeforeTheCooldownKeepsThePuzzler()
    {
        Load("Level1");
        Run(150);
        Press(KeyCode.LeftShift);
        Assert.True(Find<ControlAlternation>("ControlAlternation").PuzzlerActive);
    }

    [Fact]
    public void ShiftOnTheActivatorHandsControlToTheShooterBesideIt()
    {
        Load("Level2");
        var control = Find<ControlAlternation2>("ControlAlternation");
        // Walking left at 3.7 per second for 30 frames takes the puzzler past x -3. There its
        // centre is within 1 of the Activator's at -4, the sum of two 0.5 radii, so they touch.
        Run(30, KeyCode.A);
        Assert.Contains("sound: Activator", output.ToString());
        Assert.Equal(1, GameObject.Find("Shooter").transform.position.x, 1);
        Press(KeyCode.LeftShift);
        Assert.True(control.ShooterActive);
        Press(KeyCode.LeftShift);
        Assert.True(control.PuzzlerActive);
    }

    [Fact]
    public void ShiftOffTheActivatorKeepsThePuzzlerAlsoAfterSteppingOff()
    {
        Load("Level2");
        var control = Find<ControlAlternation2>("ControlAlternation");
        Press(KeyCode.LeftShift);
        Assert.True(control.PuzzlerActive);
        // Stepping onto the Activator and off again after the refused Shift must not make a later
        // Shift switch.
        Run(30, KeyCode.A);
        Run(30, KeyCode.D);
        Press(KeyCode.LeftShift);
        Assert.True(control.PuzzlerActive);
    }

    [Fact]
    public void ShooterMovesTurnsToTheMouseAndFires()
    {
        Load("Level1");
        var shooter = ToShooter();
        Run(30, KeyCode.D);
        // Going from x 3 to 9 in one second is 6 units per second; the diagonal test below expects
        // 3 on each axis.
        Assert.Equal(9, shooter.position.x, 1);
        Assert.Equal(1, (shooter.rotation * new Vector3(0, 1, 0)).x, 2);
        Press(KeyCode.Space);
        var bullet = GameObject.FindWithTag("Bullet").transform;
        Assert.Equal(shooter.position.y, bullet.position.y, 2);
        Assert.True(bullet.position.x > shooter.position.x);
    }

    [Fact]
    public void ShooterGoesAtHalfSpeedOnADiagonal()
    {
        Load("Level1");
        var shooter = ToShooter();
        Run(30, KeyCode.D, KeyCode.W);
        Assert.Equal(6, shooter.position.x, 1);
        Assert.Equal(3, shooter.position.y, 1);
    }

    [Fact]
    public void BulletKillsAnEnemyWhoseParticlesGoAfterTheirTime()
    {
        Load("Level1");
        ToShooter();
        // A copy of the enemy prefab is placed to the shooter's right, in its line of fire.
        GameObject.Instantiate(Find<EnemySpawn>("EnemySpawn").enemy, new Vector3(8, 0, 0), Quaternion.identity);
        Press(KeyCode.Space);
        Run(10);
        Assert.Empty(Tagged("Enemy"));
        Assert.Empty(Tagged("Bullet"));
        // Find skips the inactive prefab, so the object found here is a copy.
        Assert.NotNull(GameObject.Find("DeathParticles"));
        // Forty more frames, 1.33 s, outlast the time of 1 set for these particles in Scenes.
        Run(40);
        Assert.Null(GameObject.Find("DeathParticles"));
    }

    [Fact]
    public void BulletSpinsAndLeavesImpactParticlesOnAWall()
    {
        Load("Level1");
        ToShooter();
        Press(KeyCode.Space);
        Assert.NotEqual(0, GameObject.Find("BulletSprite").transform.localRotation.z);
        // The bullet touches the wall at x 20 once it is within 2.2 of it, its 0.2 radius plus the
        // wall's 2, so past x 17.8.
        Run(25);
        Assert.Empty(Tagged("Bullet"));
        Assert.NotNull(GameObject.Find("ImpactParticles"));
    }

    [Fact]
    public void EnemyWalksToThePuzzlerAndEndsTheGame()
    {
        Load("Level1");
        // The enemy starts 6 units left of the puzzler. At NavMeshAgent's default 3.5 per second
        // it would reach -2.5 after 30 frames, inside the checked range.
        var enemy = GameObject.Instantiate(Find<EnemySpawn>("EnemySpawn").enemy, new Vector3(-6, 0, 0), Quaternion.identity);
        Run(30);
        Assert.InRange(enemy.transform.position.x, -3, -2);
        Run(30);
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal("\"An enemy got your Puzzler\"", Text("Message"));
    }

    [Fact]
    public void WaveComesAtZeroAndTheNextIsBiggerOnceItIsDead()
    {
        Load("Level1");
        var spawn = Find<EnemySpawn>("EnemySpawn");
        Run(28);
        Assert.Equal("29s", Text("Timer"));
        // Puts the wave timer just above zero so the wave comes at once.
        spawn.timer = 0.01f;
        Run(50);
        Assert.Equal(3, Tagged("Enemy").Length);
        Assert.Contains("animation: Timer plays Fade", output.ToString());
        foreach (var enemy in Tagged("Enemy"))
        {
            enemy.GetComponent<EnemySCR>().EnemyDamage(1);
        }
        Run(3);
        Assert.Empty(Tagged("Enemy"));
        Assert.Equal(5, spawn.enemiesTotal);
        Assert.Equal("30s", Text("Timer"));
        Assert.Contains("animation: Timer plays Stage1", output.ToString());
    }

    [Fact]
    public void EscapeEndsTheGameKeepingAHigherScoreAndRestartReloadsAfterASecond()
    {
        // The high score is set before loading, since PlayerPrefs keeps values in a file across
        // tests and runs.
        PlayerPrefs.SetInt("HighScore", 1);
        Load("Level1");
        var manager = Find<GameManagerScript>("GameManager");
        manager.Score(2);
        Press(KeyCode.Escape);
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal("\"Quitting already? But, you would've been awesome! :(\"", Text("Message"));
        Assert.Equal("2", Text("Score"));
        Assert.Equal("HighScore: 2", Text("HighScore"));
        Find<PanelScript>("Hint").Disable();
        Assert.Null(GameObject.Find("Hint"));
        manager.Restart();
        // Twenty-five frames are 0.83 s, short of the second before the reload. Ten more make 1.17
        // s, past it, and the new scene's score reads 0.
        Run(25);
        Assert.Null(GameObject.Find("Player"));
        Run(10);
        Assert.Equal("0", Text("Score"));
        Find<GameManagerScript>("GameManager").MenuReturn();
        // LoadScene only names the next scene, and the frame swaps it in at its end.
        Run(1);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LowerScoreLeavesTheHighScoreAndCtrlHClearsIt()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        Load("Level1");
        Find<GameManagerScript>("GameManager").Score(2);
        Press(KeyCode.Escape);
        Assert.Equal("HighScore: 5", Text("HighScore"));
        Run(1, KeyCode.LeftControl, KeyCode.H);
        Run(1);
        Assert.Equal("HighScore: 0", Text("HighScore"));
    }

    [Fact]
    public void MenuSwitchesPanelsOpensALevelAndQuits()
    {
        Load("Menu");
        var menu = Find<MenuToggle>("MenuManager");
        Assert.Equal(new[] { "Menu" }, Shown());
        menu.TutorialEnable();
        Assert.Equal(new[] { "Tutorial" }, Shown());
        menu.LvLSelectorEnable();
        Assert.Equal(new[] { "LevelSelector" }, Shown());
        Assert.Contains("sound: WindowShiftSound", output.ToString());
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.GetComponent<QuitButton>().Quit();
        Assert.True(quit);
        menu.GetComponent<Levels>().LevelOpener(2);
        Run(1);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelOpenerWithoutASceneLeavesTheMenuAsItWas()
    {
        Load("Menu");
        Find<MenuToggle>("MenuManager").TutorialEnable();
        // Only two levels are registered, so there is no scene to open.
        Find<Levels>("MenuManager").LevelOpener(3);
        Run(1);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Tutorial" }, Shown());
    }

    [Fact]
    public void EscapeGoesBackFromEachInnerPanel()
    {
        Load("Menu");
        var menu = Find<MenuToggle>("MenuManager");
        menu.TutorialEnable();
        menu.LvLSelectorEnable();
        Press(KeyCode.Escape);
        Assert.Equal(new[] { "Tutorial" }, Shown());
        Press(KeyCode.Escape);
        Assert.Equal(new[] { "Menu" }, Shown());
    }
}
