/*
 * Registers builders for Menu, Level1 and Level2, and Status reads the built scene back as one
 * line. The player loop drops all objects before calling a builder, so each one rebuilds its scene
 * from nothing and first clears the button map it fills. Every object comes from Make, which
 * names, tags, parents and places it, and Button, Text, Particles and Points each add one part on
 * top. Level keeps the puzzler, the shooter and its script in static fields for Status, so Status
 * on a level assumes Level has run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of the game: builds in code the objects that each scene's scripts look up, with the names,
// tags and inspector fields that they use; the buttons stand for the UI's, each calling what its onClick would.
public static class Scenes
{
    /// <summary>
    /// Keyed by object rather than by name, so buttons on different panels may share a name, and
    /// the host picks the one that is shown.
    /// </summary>
    public static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Holds the texts made by Text since the last level was built; Status prints the shown ones in
    /// creation order, joined by " | ".
    /// </summary>
    static readonly List<TMP_Text> texts = new List<TMP_Text>();
    static readonly List<GameObject> panels = new List<GameObject>();
    static GameObject puzzler, shooter;
    static ShooterSCR shooterScript;

    public static void Register()
    {
        PlayerLoop.scenes["Menu"] = Menu;
        PlayerLoop.scenes["Level1"] = () => Level(1);
        PlayerLoop.scenes["Level2"] = () => Level(2);
    }

    public static void Menu()
    {
        buttons.Clear();
        var toggle = Make("MenuManager").AddComponent<MenuToggle>();
        var levels = toggle.gameObject.AddComponent<Levels>();
        var quit = toggle.gameObject.AddComponent<QuitButton>();
        Make("WindowShiftSound").AddComponent<AudioSource>();
        panels.Clear();
        // Sets the toggle's three panel fields and records the same objects for Status in one
        // step.
        panels.AddRange(new[] { toggle.Menu = Make("Menu"), toggle.Tutorial = Make("Tutorial"), toggle.LevelSelector = Make("LevelSelector") });
        Button("Play", toggle.Menu, toggle.TutorialEnable);
        Button("Quit", toggle.Menu, quit.Quit);
        Button("Next", toggle.Tutorial, toggle.LvLSelectorEnable);
        Button("Back", toggle.Tutorial, toggle.MenuEnable);
        Button("Level1", toggle.LevelSelector, () => levels.LevelOpener(1));
        Button("Level2", toggle.LevelSelector, () => levels.LevelOpener(2));
    }

    public static void Level(int number)
    {
        buttons.Clear();
        texts.Clear();
        var player = Make("Player");
        // Both characters hang under one Player object, with the shooter three units right of the
        // puzzler, so destroying Player removes both.
        puzzler = Make("Puzzler", player, 0, 0, "Puzzler");
        puzzler.AddComponent<CharacterController>();
        shooter = Make("Shooter", player, 3, 0);
        shooter.AddComponent<CharacterController>();
        shooterScript = shooter.AddComponent<ShooterSCR>();
        // The puzzler has control at first, and Status names the controller from this flag.
        shooterScript.enabled = false;
        // The MainCamera tag is what Camera.main searches for.
        var camera = Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        camera.orthographicSize = 6;
        foreach (var sound in new[] { "ToPuzzlerSound", "ToShooterSound", "CoinPickupSound" })
        {
            Make(sound).AddComponent<AudioSource>();
        }

        var manager = Make("GameManager", null, 0, 0, "MainManager").AddComponent<GameManagerScript>();
        manager.scoreText = Text("Score", manager.gameObject);
        manager.HscoreText = Text("HighScore", manager.gameObject);
        var gameOver = Make("GameOverUI").AddComponent<GameOverUIActivate>();
        manager.gameoverUI = gameOver.gameObject;
        gameOver.PanelGameOver = Make("PanelGameOver", gameOver.gameObject);
        gameOver.PanelGameOver.SetActive(false);
        gameOver.gameOverMessage = Text("Message", gameOver.PanelGameOver);
        Button("Restart", gameOver.PanelGameOver, manager.Restart);
        Button("Menu", gameOver.PanelGameOver, manager.MenuReturn);
        var hint = Make("Hint").AddComponent<PanelScript>();
        Button("OK", hint.gameObject, hint.Disable);

        // An inactive root keeps the prefabs out of tag searches, Update, collisions and Status's
        // counts, and Instantiate copies them out as active root objects.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var coin = Make("Coin", prefabs, 0, 0, "Coin");
        coin.AddComponent<Collider>();
        Make("CoinSprite", coin).AddComponent<CoinScript>();
        var enemy = Make("Enemy", prefabs, 0, 0, "Enemy");
        enemy.AddComponent<Collider>();
        enemy.AddComponent<NavMeshAgent>();
        // The particles sit beside the enemy under Prefabs, not inside it, so a copied enemy still
        // refers to this one object.
        enemy.AddComponent<EnemySCR>().DeathParticles = Particles("DeathParticles", prefabs, 1);
        var bullet = Make("Bullet", prefabs, 0, 0, "Bullet");
        // Colliders touch while their centres are closer than the sum of their radii, and the
        // default radius is 0.5.
        bullet.AddComponent<Collider>().radius = 0.2f;
        var bulletScript = bullet.AddComponent<BulletSCR>();
        bulletScript.sprite = Make("BulletSprite", bullet);
        bulletScript.impactParticles = Particles("ImpactParticles", prefabs, 0.5f);
        shooterScript.bullet = bullet;

        var coinMaker = Make("CoinMaker").AddComponent<CoinMaker>();
        coinMaker.Coin = coin;
        coinMaker.location = Points(coinMaker.gameObject, (2, 0), (-3, 2), (3, -3), (-2, -4));
        var spawn = Make("EnemySpawn").AddComponent<EnemySpawn>();
        spawn.enemy = enemy;
        spawn.pointsTransforms = Points(spawn.gameObject, (12, 0), (15, 0), (18, 0));
        spawn.TimerText = Text("Timer", null);
        spawn.TextAnimator = spawn.TimerText.gameObject.AddComponent<Animator>();
        spawn.enemiesIncrement = 2;
        // Places walls 20 units left and right and 12 up and down, each of radius 2.
        foreach (var (x, y) in new[] { (20, 0), (-20, 0), (0, 12), (0, -12) })
        {
            Make("Wall", null, x, y, "Static").AddComponent<Collider>().radius = 2;
        }

        // Level 1 adds a cooldown slider, and level 2 adds an Activator four units left of the
        // player, with a collider and a sound.
        if (number == 1)
        {
            var control = Make("ControlAlternation").AddComponent<ControlAlternation>();
            (control.shooterScript, control.puzzlerScript, control.cameraObject) = (shooterScript, puzzler.AddComponent<PuzzlerSCR>(), camera.gameObject);
            control.CooldownSlider = Make("CooldownSlider").AddComponent<Slider>();
        }
        else
        {
            var control = Make("ControlAlternation").AddComponent<ControlAlternation2>();
            (control.shooterScript, control.puzzlerScript, control.cameraObject) = (shooterScript, puzzler.AddComponent<PuzzlerSCR2>(), camera.gameObject);
            var activator = Make("Activator", null, -4, 0, "Activator");
            activator.AddComponent<Collider>();
            activator.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// On the menu this lists the shown panels, as in "Menu: Tutorial shown". On a level it gives
    /// who has control, positions to one decimal, the camera size, counts of shown coins, enemies
    /// and bullets, and the shown texts.
    /// </summary>
    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "Menu")
        {
            return $"Menu: {string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name))} shown";
        }
        var camera = Camera.main;
        return $"{scene}: {(shooterScript.enabled ? "Shooter" : "Puzzler")} in control; Puzzler {Place(puzzler)}, Shooter {Place(shooter)}, "
            + $"camera {Place(camera.gameObject)} size {camera.orthographicSize:0.0}; {Count("Coin")} coins, {Count("Enemy")} enemies, {Count("Bullet")} bullets; "
            + string.Join(" | ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.text));
    }

    static string Place(GameObject o) => $"({o.transform.position.x:0.0}, {o.transform.position.y:0.0})";

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set first, so x and y are local to it; without a parent they are world
        // coordinates.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static void Button(string name, GameObject panel, Action onClick)
    {
        buttons[Make(name, panel)] = onClick;
    }

    static TMP_Text Text(string name, GameObject parent)
    {
        var text = Make(name, parent).AddComponent<TMP_Text>();
        texts.Add(text);
        return text;
    }

    static GameObject Particles(string name, GameObject parent, float time)
    {
        var particles = Make(name, parent);
        // Made under the inactive Prefabs, so its DestroyAfterTime runs only in copies.
        particles.AddComponent<DestroyAfterTime>().time = time;
        return particles;
    }

    /// <summary>
    /// The holder's own transform comes first: a holder at the origin with places (2, 0) and (-3,
    /// 2) gives three transforms, at (0, 0), (2, 0) and (-3, 2).
    /// </summary>
    static Transform[] Points(GameObject holder, params (float x, float y)[] places) =>
        new[] { holder.transform }.Concat(places.Select(p => Make("Point", holder, p.x, p.y).transform)).ToArray();
}
