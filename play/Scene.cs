/*
 * Builds the whole game in code and drives it from text. Build clears the host and wires the
 * camera, the controller and its managers, the walls, ground, pit and lava, the character, the UI
 * canvas and the brick spawner with one prefab per shape. It also sets up a timeline that hands
 * the character to the camera, then runs one frame so every script's Start has run. Command turns
 * a word into a GameManager call, a two-frame mouse swipe or a run of the clock. View reads the
 * canvas Animator's flags, the UI texts, the current brick and the character into two lines. Build
 * has to come first, because the other methods read the fields it fills.
 */
using System;
using System.Globalization;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using PelsaDex.JumpyTetris;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Environment = PelsaDex.JumpyTetris.Environment;

/// <summary>
/// The scene as the unwritten scene file would hold it, wired as the inspector would; art and sounds
/// are blank placeholders with names. A brick cell is 0.8 units. The ground stops 1.6 units short of
/// the left wall, over a pit that holds the lava.
/// </summary>
public class Scene
{
    public const string Commands = "commands: play, pause, resume, left, right, up, down, wait N, ad, pay, quit";
    // Each shape's rows of cells from the top, in the order of shapeTypes.
    static readonly string[] shapes = { "####", "##|##", "###|.#.", "###|..#", "###|#..", "##.|.##", ".##|##." };
    /// <summary>
    /// Paired with shapes by index: Brick(i) builds shapes[i] with the component shapeTypes[i], and
    /// the preview sprites take these names in the same order, so both arrays must keep one order
    /// and length.
    /// </summary>
    static readonly Type[] shapeTypes = { typeof(LineShapeTile), typeof(SquareShapeTile), typeof(TShapeTile), typeof(LShapeTile), typeof(LReverseShapeTile), typeof(ZShapeTile), typeof(ZReverseShapeTile) };

    public GameManager gameManager;
    public ProCamera2D proCamera2D;
    public InputControl inputControl;
    public Character character;
    public BrickSpawner brickSpawner;
    public HelpLine helpLine;
    /// <summary>
    /// Even indices are left walls at x -4.4 and odd ones right walls at 4.4. Indices 0 and 1 are
    /// centred at y 4, and 2 and 3 at y 14; for example, i = 3 gives x 4.4 and y 4 + 10 * 1 = 14.
    /// </summary>
    public Wall[] walls = new Wall[4];
    public UiGameOver uiGameOver;
    public UiScore uiScore;
    public Image brickPreview;
    public Animator canvasAnimator;
    public PlayableDirector director;

    public static Scene Build()
    {
        // Reset comes first, so a second Build starts from an empty scene, time 0 and the same
        // random sequence.
        Host.Reset();
        var scene = new Scene();
        GameCamera gameCamera = Add<GameCamera>("Main Camera", 0, 4);
        // Add puts every object at z 0, so the camera is placed again to stand back at z -10.
        gameCamera.transform.position = new Vector3(0, 4, -10);
        gameCamera.gameObject.tag = "MainCamera";
        gameCamera.gameObject.AddComponent<Camera>();
        gameCamera.viewPosition = new Vector3(0, 1.5f, -5);
        gameCamera.viewRotation = new Vector3(10, 0, 0);
        scene.proCamera2D = gameCamera.gameObject.AddComponent<ProCamera2D>();
        scene.proCamera2D.OffsetY = 3.7f;
        gameCamera.gameObject.AddComponent<ProCamera2DShake>();

        GameController gameController = Add<GameController>("GameController", 0, 0);
        GameManager gameManager = scene.gameManager = gameController.gameObject.AddComponent<GameManager>();
        ScoreManager scoreManager = gameController.gameObject.AddComponent<ScoreManager>();
        gameController.gameObject.AddComponent<AnalyticsManager>();
        scene.inputControl = gameController.gameObject.AddComponent<InputControl>();

        Environment environment = gameController.environment = Add<Environment>("Environment", 0, 0);
        for (int i = 0; i < 4; i++)
        {
            // A lower and an upper segment on each side, so that each can leapfrog the other.
            scene.walls[i] = Box<Wall>("Wall", i % 2 == 0 ? -4.4f : 4.4f, 4 + 10 * (i / 2), 0.8f, 10, environment.transform);
        }
        environment.wallLeft = scene.walls[0];
        environment.wallRight = scene.walls[1];
        // The main ground is 6.4 wide around x 0.8, so it spans -2.4 to 4.0, the right wall's
        // inner face (4.4 - 0.4), and its top is at y 0. The 1.6-wide pit lies from the left
        // wall's face at -4.0 to -2.4; its floor below has its top at -2.1 + 0.5 = -1.6.
        Box<BoxCollider>("Ground", 0.8f, -0.5f, 6.4f, 1, environment.transform).gameObject.tag = "Ground";
        Box<BoxCollider>("Ground", -3.2f, -2.1f, 1.6f, 1, environment.transform).gameObject.tag = "Ground";
        // The lava fills the pit from -1.6 up to -0.8, which is 0.8 below the ground top.
        environment.lava = Box<Lava>("Lava", -3.2f, -1.2f, 1.6f, 0.8f, environment.transform);
        // As a trigger, the overlap is reported as OnTriggerEnter rather than as a collision.
        environment.lava.GetComponent<BoxCollider>().isTrigger = true;

        Character character = scene.character = Add<Character>("Character", 0, 0);
        character.gameObject.tag = "Player";
        // Frozen on z, so each physics step zeroes that velocity and the character stays in the
        // x-y plane.
        character.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        SphereCollider sphere = character.gameObject.AddComponent<SphereCollider>();
        sphere.radius = 0.3f;
        sphere.material = new PhysicMaterial { name = "Bouncy" };
        character.anim = character.gameObject.AddComponent<Animator>();
        character.model3d = Make("Model", character.transform).transform;
        character.fireParticle = Make("FireParticle", character.transform);
        character.fireParticle.SetActive(false);
        // With radius 0.3, the sphere's bottom rests on the ground top at y 0.
        character.transform.position = new Vector3(0, 0.3f, 0);
        character.lookRightEuler = new Vector3(0, 90, 0);
        character.lookLeftEuler = new Vector3(0, -90, 0);
        character.bounceForce = new Vector2(1, 5);
        character.playerDieShakePreset = new ShakePreset { name = "PlayerDie" };
        character.bounceSound = new AudioClip { name = "bounce" };
        character.animalSound = new AudioClip { name = "animal" };
        character.burnedSound = new AudioClip { name = "burned" };

        UiCanvas uiCanvas = Add<UiCanvas>("Canvas", 0, 0);
        scene.canvasAnimator = uiCanvas.gameObject.AddComponent<Animator>();
        // The Animator controller's default: the main menu is in.
        scene.canvasAnimator.SetBool(Animator.StringToHash("MainMenu_in"), true);
        // One UiGameOver is shared by the scene, for View and Press, and by the canvas.
        UiGameOver uiGameOver = scene.uiGameOver = uiCanvas.uiGameover = Add<UiGameOver>("GameOver", 0, 0, uiCanvas.transform);
        uiGameOver.gameOverTitle = Add<TextMeshProUGUI>("Title", 0, 0, uiGameOver.transform);
        uiGameOver.score = Add<TextMeshProUGUI>("Score", 0, 0, uiGameOver.transform);
        uiGameOver.highScore = Add<TextMeshProUGUI>("HighScore", 0, 0, uiGameOver.transform);
        uiGameOver.highScoreText = Make("HighScoreText", uiGameOver.transform);
        uiGameOver.newHighScoreText = Make("NewHighScoreText", uiGameOver.transform);
        uiGameOver.btnReincarnateAd = Make("BtnReincarnateAd", uiGameOver.transform);
        uiGameOver.btnReincarnatePay = Make("BtnReincarnatePay", uiGameOver.transform);
        uiGameOver.btnReincarnateText = Make("BtnReincarnateText", uiGameOver.transform);
        scene.uiScore = Add<UiScore>("Score", 0, 0, uiCanvas.transform);
        scene.uiScore.scoreText = Add<TextMeshProUGUI>("ScoreText", 0, 0, scene.uiScore.transform);
        scene.brickPreview = Add<Image>("BrickPreview", 0, 0, uiCanvas.transform);
        UiBrickPreview uiBrickPreview = scene.brickPreview.gameObject.AddComponent<UiBrickPreview>();
        // One sprite per shape, named after its class; View shows that name as the next brick, for
        // example TShapeTile.
        uiBrickPreview.brickPreviewSprites = shapeTypes.Select(t => new Sprite { name = t.Name }).ToArray();

        BrickSpawner brickSpawner = scene.brickSpawner = Add<BrickSpawner>("BrickSpawner", 0, 9);
        brickSpawner.gameCamera = gameCamera;
        brickSpawner.inputControl = scene.inputControl;
        brickSpawner.uiBrickPreview = uiBrickPreview;
        SpriteRenderer line = Add<SpriteRenderer>("HelpLine", 0, 0);
        // One cell wide and 20 units tall; RepositionHelpLine later sets the width to the brick's
        // and hangs the line below the brick.
        line.size = new Vector2(0.8f, 20);
        brickSpawner.helpLine = scene.helpLine = line.gameObject.AddComponent<HelpLine>();
        // Select passes each index 0 to 6 to Brick, so bricks[i] is the prefab of shapes[i].
        brickSpawner.bricks = Enumerable.Range(0, shapes.Length).Select(Brick).ToArray();
        DeployableGround deployableGround = brickSpawner.deployableGround = Box<DeployableGround>("DeployableGround", 0, 0, 6.4f, 0.8f, null);
        deployableGround.gameObject.tag = "Ground";
        deployableGround.gameObject.AddComponent<Rigidbody>();
        deployableGround.dropCameraShakePreset = new ShakePreset { name = "GroundDrop" };
        deployableGround.dropSound = new AudioClip { name = "groundDrop" };
        // Without this, the template would run in the scene as a live object; as a prefab, only
        // its copies play.
        Host.Prefab(deployableGround.gameObject);

        gameManager.uiCanvas = uiCanvas;
        gameManager.gameCamera = gameCamera;
        gameManager.brickSpawner = brickSpawner;
        gameManager.character = character;
        scoreManager.character = character;
        scoreManager.uiScore = scene.uiScore;

        // The camera takes the character as its target through a timeline clip.
        scene.director = Add<PlayableDirector>("Timeline", 0, 0);
        scene.director.playableAsset = new TimelineAsset();
        // The track is bound below to the ProCamera2D, which the mixer receives as playerData; the
        // clip's exposed name is resolved to the character's transform through the director's
        // reference table.
        PC2DAddOrRemoveCameraTargetTrack track = scene.director.playableAsset.CreateTrack<PC2DAddOrRemoveCameraTargetTrack>();
        var clip = (PC2DAddOrRemoveCameraTargetClip)track.CreateClip<PC2DAddOrRemoveCameraTargetClip>().asset;
        clip.cameraTarget.exposedName = "cameraTarget";
        scene.director.SetReferenceValue("cameraTarget", character.transform);
        scene.director.SetGenericBinding(track, scene.proCamera2D);
        scene.director.Play();
        // The first frame runs the scripts' Start, before any input.
        Host.Step();
        return scene;
    }

    static GameObject Make(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    static T Add<T>(string name, float x, float y, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = Make(name, parent);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// An object with a box collider and a sprite of the same size.
    /// </summary>
    static T Box<T>(string name, float x, float y, float width, float height, Transform parent) where T : Component, new()
    {
        // The collider comes first, so for T = BoxCollider, as with the ground, GetComponent
        // returns it and no second collider is added.
        BoxCollider box = Add<BoxCollider>(name, x, y, parent);
        box.size = new Vector3(width, height, 1);
        box.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(width, height);
        return box.GetComponent<T>() ?? box.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// A brick prefab: one box collider a cell, a little smaller than the cell so that neighbours do
    /// not touch, around the brick's centre.
    /// </summary>
    static PuzzleTile Brick(int index)
    {
        string[] rows = shapes[index].Split('|');
        float width = rows[0].Length * 0.8f, height = rows.Length * 0.8f;
        GameObject brick = Make(shapeTypes[index].Name, null);
        brick.tag = "Tile";
        brick.AddComponent<SpriteRenderer>().size = new Vector2(width, height);
        brick.AddComponent<Rigidbody>();
        for (int row = 0; row < rows.Length; row++)
            for (int column = 0; column < rows[row].Length; column++)
                if (rows[row][column] == '#')
                {
                    BoxCollider cell = brick.AddComponent<BoxCollider>();
                    // Cell centres are measured from the brick's centre: x runs rightward from the
                    // left edge and y downward from the top. For the T shape, 2.4 by 1.6, the cell
                    // at row 1, column 1 lands at x = 0.8 + 0.4 - 1.2 = 0 and y = 0.8 - 0.8 - 0.4
                    // = -0.4.
                    cell.center = new Vector3(column * 0.8f + 0.4f - width / 2, height / 2 - row * 0.8f - 0.4f, 0);
                    cell.size = new Vector3(0.78f, 0.78f, 0.78f);
                }
        // AddComponent<T> with the shape's class, which is known here only at run time.
        var tile = (PuzzleTile)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(shapeTypes[index]).Invoke(brick, null);
        tile.model = Make("Model", brick.transform).transform;
        tile.model.gameObject.AddComponent<MeshRenderer>().material = new Material { name = "Brick" };
        tile.transparentMaterial200 = new Material { name = "Transparent200" };
        tile.transparentMaterial150 = new Material { name = "Transparent150" };
        tile.transparentMaterial100 = new Material { name = "Transparent100" };
        tile.transparentMaterial50 = new Material { name = "Transparent50" };
        tile.dropSound = new AudioClip { name = "drop" };
        tile.dropCameraShakePreset = new ShakePreset { name = "BrickDrop" };
        Host.Prefab(brick);
        return tile;
    }

    /// <summary>
    /// A swipe is a mouse drag over two frames.
    /// </summary>
    public void Swipe(float x, float y)
    {
        // Press and release fall in separate frames because InputControl's Update takes the press
        // in one branch and the release in an else-if. Command's 100-pixel moves beat
        // minSwipeDistance 20 and lie on one axis, so (-100, 0) reads as left. Each swipe advances
        // the clock two steps, 0.04 s.
        Input.PressMouse(new Vector3(500, 500, 0));
        Host.Step();
        Input.ReleaseMouse(new Vector3(500 + x, 500 + y, 0));
        Host.Step();
    }

    /// <summary>
    /// Carries out one typed command and answers with the view, or with the list of commands.
    /// </summary>
    public string Command(string line)
    {
        // Repeated spaces give no empty words. A blank line leaves no words at all, which falls
        // through to the list of commands.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "play": gameManager.Play(); break;
            case "pause": gameManager.Pause(); break;
            case "resume": gameManager.Resume(); break;
            case "left": Swipe(-100, 0); break;
            case "right": Swipe(100, 0); break;
            case "up": Swipe(0, 100); break;
            case "down": Swipe(0, -100); break;
            // Only "wait" followed by exactly one number in invariant notation runs the clock;
            // "wait", "wait x" or "wait 1 2" get the list of commands.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                // Run rounds to whole 0.02 s steps: 1 gives 50 steps, but 0.01 gives 0.5, which
                // Math.Round takes to the even 0, so no frame runs.
                Host.Run(seconds);
                break;
            case "ad": Press(uiGameOver.btnReincarnateAd, ReincarnateMethod.ad); break;
            case "pay": Press(uiGameOver.btnReincarnatePay, ReincarnateMethod.pay); break;
            default: return Commands;
        }
        return View();
    }

    /// <summary>
    /// Only a button on the screen can be pressed.
    /// </summary>
    void Press(GameObject button, ReincarnateMethod method)
    {
        // Both the game-over panel's flag and the button's own activity are checked;
        // GameManager.Reincarnate then also requires the gameover status.
        if (canvasAnimator.GetBool("GameOver_in") && button.activeSelf)
            gameManager.Reincarnate(method);
    }

    /// <summary>
    /// What the screen would show, in two lines.
    /// </summary>
    public string View()
    {
        // Lists every panel whose _in flag is set, in this fixed order and joined with "+", for
        // example "screen: GameUI+Pause". With none set, it reads "screen: " alone.
        string view = "screen: " + string.Join("+", new[] { "MainMenu", "GameUI", "Pause", "GameOver" }.Where(s => canvasAnimator.GetBool(s + "_in")));
        if (canvasAnimator.GetBool("GameOver_in"))
            view += " | " + uiGameOver.gameOverTitle.text + " | score: " + uiGameOver.score.text
                + (uiGameOver.newHighScoreText.activeSelf ? " | new best!" : " | best: " + uiGameOver.highScore.text)
                + " | second chance: " + (uiGameOver.btnReincarnateAd.activeSelf ? "ad, pay" : "none");
        else
            view += " | score: " + uiScore.scoreText.text;
        view += " | next: " + (brickPreview.sprite == null ? "-" : brickPreview.sprite.name) + " | time: " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + "\n";
        // The brick line appears only while InputControl's swipes go to a PuzzleTile.
        var brick = inputControl.swipeListener as PuzzleTile;
        if (brick != null)
            view += "brick: " + brick.GetType().Name + " at " + (Vector2)brick.transform.position + " turned " + Math.Round(brick.transform.eulerAngles.z) % 360
                + (brick.transform.parent != null ? " held" : brick.brickTouchGround ? " landed" : " falling") + " | ";
        // Alive or dead is read from whether the character's sphere collider is enabled.
        return view + "character: " + (Vector2)character.transform.position + (character.GetComponent<SphereCollider>().enabled ? " alive" : " dead");
    }
}
