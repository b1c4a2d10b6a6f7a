// The host's part: the game's one scene, built in code as Unity would load it, with every Inspector
// value that the scripts read. Art is blank: textures, materials and clips are empty placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using VacuumShaders.CurvedWorld;

public static class Scene
{
    static readonly string[] Teams = { "Argentina", "England", "Germany", "Italy", "Spain", "Russia", "Australia", "Denmark",
        "France", "Japan", "Korea", "Mexico", "Netherlands", "Portugal", "Saudia", "USA" };
    static readonly int[] TeamPrices = { 65, 35, 40, 55, 60, 20, 70, 75, 80, 85, 90, 95, 100, 105, 110, 115 };
    static readonly int[] FloorPrices = { 20, 35, 40, 55, 60, 65, 70, 80, 100 };
    static readonly string[] PopUps = { "Amazing", "Great", "Awesome", "Super", "Brilliant", "bamboozled", "groovy", "yourock",
        "wowzers", "Stunning", "lit", "Spunky" };

    // Assets: made with the first scene and kept, as Unity keeps assets across scene loads.
    static JustGameData justGameData;
    static Test balls;
    static Texture[] teamTextures, floorTextures, ballTextures;
    static Material teamMaterial, ballMaterial, boostMaterial, floorMaterial;
    static Material[] backgrounds;
    static GameObject[] chunks;
    static GameObject plusOne, hitParticle, gameOverParticle;

    /// <summary>Builds the scene; Engine.LoadScene calls it at the start and on every Application.LoadLevel.</summary>
    public static void Build()
    {
        if (justGameData == null)
        {
            MakeAssets();
        }

        // GameManager gathers the scene's materials in renderer order: the team's first, the road's third.
        Paint(At(Make("TeamFlag"), -8f, 2f, 4f), teamMaterial);
        GameObject ball = At(Make("Football"), 0f, 0.5f, 0f);
        Paint(ball, ballMaterial);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Animator>();
        ball.AddComponent<Collider>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<TicketDragHandler>();
        Cube_Controller cube = ball.AddComponent<Cube_Controller>();
        Paint(At(Make("Ground"), 0f, -0.5f, 0f), floorMaterial);
        GameObject background = Make("Background");
        Paint(background, backgrounds[0]);

        GameObject camera = At(Make("Main Camera"), 3f, 1.9f, 0f);
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        camera.AddComponent<Camera>().fieldOfView = 67f;
        camera.AddComponent<Animation>();
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        follow.enabled = false;
        Set(follow, "target", ball.transform);

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        GameObject canvas = Make("Canvas");
        UIController ui = canvas.AddComponent<UIController>();
        canvas.AddComponent<AudioSource>();

        GameObject menu = Make("Menu", canvas);
        game.HighScoreText = Label("HighScore", menu);
        cube.Gems = Label("Gems", menu);
        GameObject gemImage = Make("GemImage", menu);
        gemImage.AddComponent<Animation>();
        for (int i = 0; i < Teams.Length; i++)
        {
            Set(game, Teams[i] + "Gems", Label(Teams[i] + "Gems", menu, TeamPrices[i].ToString()).gameObject);
        }
        for (int i = 0; i < FloorPrices.Length; i++)
        {
            string badge = i == 0 ? "FloorGems" : "Floor" + (i + 1) + "Gems";
            Set(game, badge, Label(badge, menu, FloorPrices[i].ToString()).gameObject);
        }
        game.GemsArray = balls.myFootballList.Select(b => Label("Ball" + b.id + "Gems", menu, b.price.ToString()).gameObject).ToArray();

        GameObject hud = Make("GameScore", canvas);
        game.score = Label("RunScore", hud, "0");
        cube.Gems2 = Label("RunGems", hud);
        GameObject gameOver = Make("GameOver", canvas, false);
        ui.Score = Label("Score", gameOver);
        cube.Gems3 = Label("GameOverGems", gameOver);
        ui.SimpleRestartButton = Label("RestartButton", gameOver, "Restart").gameObject;
        ui.ChallengeRestartButton = Label("ChallengeRestartButton", gameOver, "Restart challenge").gameObject;
        GameObject challenges = Make("Challenges", canvas, false);
        game.ChallengeText = Label("ChallengeText", challenges);
        game.challengeTexts = Enumerable.Range(1, 10).Select(i => Label("Challenge" + i + "Status", challenges)).ToArray();
        GameObject complete = Make("ChallengeComplete", canvas, false);
        game.ChallengeScoreText = Label("ChallengeScore", complete);
        GameObject reward = Make("Reward", canvas, false);
        cube.Gems4 = Label("RewardGems", reward);
        GameObject notEnough = Make("NotEnoughDiamonds", canvas, false);
        game.NotEnoughDiamondText = Label("NotEnoughDiamondsText", notEnough);
        foreach (string popUp in PopUps)
        {
            Set(cube, popUp, Label(popUp, canvas, popUp + "!", false).gameObject);
        }
        GameObject fader = Make("Fader", canvas);
        Image image = fader.AddComponent<Image>();
        image.color = new Color(0f, 0f, 0f, 0f);
        fader.AddComponent<ScreenFaderSB>().FaderImage = image;

        GameObject curving = Make("Curving");
        curving.AddComponent<EnvironmentHandling>().curvedWorld = curving.AddComponent<CurvedWorld_GlobalController>();
        Make("AdsManager").AddComponent<AdsManager>();
        Make("LeaderBoardManager").AddComponent<LeaderBoardManager>();

        ui.GameOverPanel = gameOver;
        ui.MenuPanel = menu;
        ui.Curving = curving;
        ui.GameScore = hud;
        ui.ChallengePanel = challenges;
        ui.RewardPanel = reward;
        ui.privacyPolicyLink = "https://example.com/privacy-policy";

        game.chunks = chunks;
        game.texture = teamTextures;
        game.FloorTextures = floorTextures;
        game.FootballTexture = ballTextures;
        game.BackGround = background;
        game.Mat = backgrounds;
        game.Curving = curving;
        game.challengePanel = challenges;
        game.ChallengeCompletePanel = complete;
        game.NotEnoughDiamonds = notEnough;
        game.justGameData = justGameData;
        game.saveData = balls;
        Set(game, "myMat", ballMaterial);

        cube.footballDefault = new[] { ballMaterial, boostMaterial };
        cube.Trail = Make("Trail", ball, false);
        cube.BoostParticle = Make("BoostParticle", ball, false);
        cube.Flayer = Make("Flayer", ball, false);
        cube.SmashPosition = At(Make("SmashPosition", ball), -0.5f, 0f, 0f);
        cube.PlusInstantiatePoint = At(Make("PlusInstantiatePoint", ball), 0f, 1f, 0f);
        cube.HitParticle = hitParticle;
        cube.GameOverParticle = gameOverParticle;
        cube.Plus1Text = plusOne;
        cube.BoostClip = new AudioClip { name = "Boost" };
        cube.BurstClip = new AudioClip { name = "Burst" };
        cube.SmashClip = new AudioClip { name = "Smash" };
        cube.anim = camera;
        cube.gemImageAnim = gemImage;
        cube.ScoreText = hud;
        cube.FadeImage = fader;
        cube.BounceBack = 2f;
    }

    static void MakeAssets()
    {
        teamTextures = Textures("Team", 17);
        floorTextures = Textures("Floor", 10);
        ballTextures = Textures("Ball", 4);
        teamMaterial = new Material { name = "Team" };
        ballMaterial = new Material { name = "Football" };
        boostMaterial = new Material { name = "FootballBoost" };
        floorMaterial = new Material { name = "Road" };
        backgrounds = Enumerable.Range(0, 10).Select(i => new Material { name = "Background" + i }).ToArray();

        balls = ScriptableObject.CreateInstance<Test>();
        for (int i = 0; i < ballTextures.Length; i++)
        {
            GameData football = ScriptableObject.CreateInstance<GameData>();
            football.name = "Football" + i;
            football.id = i;
            football.price = 15 * i;
            football.myTexture = ballTextures[i];
            balls.myFootballList.Add(football);
        }
        justGameData = ScriptableObject.CreateInstance<JustGameData>();
        justGameData.boolTest = new bool[0];

        chunks = Enumerable.Range(0, 11).Select(Chunk).ToArray();
        plusOne = Make("Plus1Text", null, false);
        plusOne.AddComponent<Text>().text = "+1";
        plusOne.AddComponent<Plus2Destroy>();
        hitParticle = Make("HitParticle");
        gameOverParticle = Make("GameOverParticle");
        foreach (GameObject prefab in new[] { plusOne, hitParticle, gameOverParticle })
        {
            Engine.MakePrefab(prefab);
        }
    }

    /// <summary>A track chunk, 50 long along -x: road, scoring zone, booster, hurdle and four hidden props.</summary>
    static GameObject Chunk(int index)
    {
        GameObject chunk = Make("Chunk" + index);
        chunk.AddComponent<MoveElement_Chunk>();
        Paint(Make("Road", chunk), floorMaterial);
        Obstacle("ScoreZone", "Score", chunk, -10f);
        Obstacle("Booster", "Booster", chunk, -20f);
        Obstacle("Hurdle", "Hurdle", chunk, -35f).AddComponent<Animator>();
        chunk.AddComponent<RuntimeObjects>().Objects =
            Enumerable.Range(0, 4).Select(i => At(Make("Prop" + i, chunk, false), -5f - 10f * i, 0f, 3f)).ToArray();
        Engine.MakePrefab(chunk);
        return chunk;
    }

    static GameObject Obstacle(string name, string tag, GameObject chunk, float x)
    {
        GameObject obstacle = At(Make(name, chunk), x, 0f, 0f);
        obstacle.tag = tag;
        obstacle.AddComponent<Collider>();
        return obstacle;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Paint(GameObject go, Material material) => go.AddComponent<Renderer>().sharedMaterials = new[] { material };

    static Texture[] Textures(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();

    /// <summary>Sets a field by name, private ones too, as the Inspector does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
