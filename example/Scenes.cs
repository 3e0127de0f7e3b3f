// The two scenes, built as the Unity editor would hold them: objects, components, and serialized
// fields set as the inspector sets them. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void MainMenu()
    {
        Transform menu = Make("MainMenueUI").transform;
        // The two menu buttons are set on the private fields by name.
        Add<MainMenueUI>(menu.gameObject, "startGameButton", Button("StartGameButton", menu), "exitGameButton", Button("ExitGameButton", menu));
    }

    /// <summary>
    /// Everything built here is created in one go; no Awake runs until the whole scene exists,
    /// after which it is woken root by root.
    /// </summary>
    public static void Game()
    {
        // Prefabs sit under an inactive root, so only their copies run.
        Transform prefabs = Make("Prefabs").transform;
        // Objects under this root are inactive in the hierarchy, so they are neither found nor
        // updated; their copies are placed elsewhere and do run.
        prefabs.gameObject.SetActive(false);
        // Each Part call makes the data object and a prefab carrying component T, and links them
        // both ways.
        RocketLabSO lim = Part<RocketLabObject>("Lim", prefabs);
        RocketLabSO zica = Part<RocketLabObject>("Žica", prefabs);
        RocketLabSO gorivo = Part<RocketLabObject>("Gorivo", prefabs);
        RocketLabSO trup = Part<RocketLabObject>("Trup", prefabs);
        RocketLabSO elektronika = Part<RocketLabObject>("Elektronika", prefabs);
        RocketLabSO kutija = Part<BoxRocketLabObject>("Kutija", prefabs);
        Transform boxPrefab = kutija.prefab;
        List<RocketLabSO> accepted = new List<RocketLabSO> { trup, elektronika, gorivo };
        // The box takes only made parts; Lim and Žica are raw inputs that have to be converted
        // first.
        Set(boxPrefab.GetComponent<BoxRocketLabObject>(), "validRocketLabSOList", accepted);
        List<BoxComponentsComplete.RocketLabObjectSOGameObject> visuals = new List<BoxComponentsComplete.RocketLabObjectSOGameObject>();
        foreach (RocketLabSO component in accepted)
        {
            // Each accepted part gets a hidden child on the box prefab, 0.2 above it, paired with
            // its RocketLabSO in the list passed to BoxComponentsComplete.
            GameObject visual = Make(component.name + "Visual", boxPrefab, 0f, 0.2f, 0f);
            visual.SetActive(false);
            visuals.Add(new BoxComponentsComplete.RocketLabObjectSOGameObject { rocketLabObjectSO = component, gameObject = visual });
        }
        Add<BoxComponentsComplete>(boxPrefab.gameObject, "boxRocketLabObject", boxPrefab.GetComponent<BoxRocketLabObject>(), "rocketLabObjectSOGameObjectList", visuals);
        Transform boxVisualPrefab = Make("BoxVisual", prefabs).transform;

        Add<GameManager>(Make("GameManager"));
        // Seven orders, each needing one to three made parts and none of the raw ones.
        Add<CompletedComponentsManager>(Make("CompletedComponentsManager"), "recipeSOList", new RecipeSOList
        {
            recipes = new List<RecipeSO>
            {
                Order("Sonda", "Elektronika za svemirsku sondu.", elektronika),
                Order("Rezervoar", "Gorivo za probni let.", gorivo),
                Order("Kapsula", "Trup i gorivo za kapsulu.", trup, gorivo),
                Order("Satelit", "Trup i elektronika za satelit.", trup, elektronika),
                Order("Raketa", "Trup, elektronika i gorivo.", trup, elektronika, gorivo),
                Order("Modul", "Elektronika i gorivo za modul.", elektronika, gorivo),
                Order("Oplata", "Trup za novu oplatu.", trup),
            },
        });
        Add<GameSounds>(Make("GameSounds"), "elementPlacedClip", Clip("ElementPlaced"), "eachMakeClip", Clip("EachMake"),
            "completeMakeClip", Clip("CompleteMake"), "recipeSuccessClip", Clip("RecipeSuccess"), "recipeFailedClip", Clip("RecipeFailed"));
        GameObject music = Make("GameMusicManager");
        // GameMusicManager's Awake reads the AudioSource on this object, so the source has to be
        // there by the time the scene is woken.
        music.AddComponent<AudioSource>();
        music.AddComponent<GameMusicManager>();

        // One row of counters at z = 1.5, two apart; the player starts at the origin, before the box counter.
        RocketLabSO[] held = { lim, lim, zica, zica, null, null, null, null, null, gorivo, gorivo };
        for (int i = 0; i < held.Length; i++)
        {
            // i * 2 - 10 gives whole numbers from -10 to 10, which float holds exactly, so the ==
            // tests below are exact. Index 5 is x = 0.
            float x = i * 2f - 10f;
            if (x == 0f)
            {
                // The box counter is set with a spawn time of 3 s and the Kutija part.
                BoxCounter boxCounter = Counter<BoxCounter>("BoxCounter", x, "spawnTime", 3f, "boxObjectSO", kutija);
                // The visual is given the counter's own follow transform as its top point.
                Add<BoxCounterVisual>(boxCounter.gameObject, "counterTopPoint", boxCounter.GetRocketLabObjectFollowTransform(),
                    "boxVisualPrefab", boxVisualPrefab, "boxCounter", boxCounter);
            }
            else if (x == 2f)
            {
                // Lim becomes Trup with a value of 3, and Žica becomes Elektronika with a value of
                // 2.
                ComponentCounter componentCounter = Counter<ComponentCounter>("ComponentCounter", x, "componentRecipeSOArray", new[]
                {
                    new ComponentRecipeSO { name = "LimToTrup", inputObject = lim, outputObject = trup, completeComponentValue = 3 },
                    new ComponentRecipeSO { name = "ZicaToElektronika", inputObject = zica, outputObject = elektronika, completeComponentValue = 2 },
                });
                // The bar floats 2 above the counter, and its own Image is what the UI fills.
                GameObject progressBar = Make("ProgressBar", componentCounter.transform, 0f, 2f, 0f);
                Add<ProgressBarUI>(progressBar, "componentCounter", componentCounter, "progressBarImage", progressBar.AddComponent<Image>());
            }
            else if (x == 4f)
            {
                Counter<CompleteComponentCounter>("CompleteComponentCounter", x);
            }
            else
            {
                ClearCounter clearCounter = Counter<ClearCounter>("ClearCounter", x);
                // The copy is parented under this counter's top point, so it is active even though
                // its prefab lies under the inactive root.
                if (held[i] != null) RocketLabObject.SpawnRocketLabObject(held[i], clearCounter);
            }
        }

        GameObject player = Make("Player");
        // The hold point is 1 up and 0.5 forward of the player, who starts at the origin.
        Player playerComponent = Add<Player>(player, "rocketLabObjectHoldPoint", Make("HoldPoint", player.transform, 0f, 1f, 0.5f).transform);

        CinemachineFreeLook freeLook = Make("FreeLookCamera", null, 0f, 5f, -7f).AddComponent<CinemachineFreeLook>();
        GameObject followCamera = Make("FollowCamera", null, 0f, 12f, 0f);
        Add<CameraFollowPlayer>(followCamera, "follow", player.transform);
        // The manager receives the free-look camera as main, the follow camera's virtual camera as
        // secondary, and the player.
        Add<CameraManager>(Make("CameraManager"), "cameraMain", freeLook, "cameraSecondary", followCamera.AddComponent<CinemachineVirtualCamera>(), "player", playerComponent);
        // The minimap object sits 20 up and is given the player to follow.
        Add<MinimapUI>(Make("MinimapCamera", null, 0f, 20f, 0f), "follow", player.transform);

        Transform canvas = Make("Canvas").transform;
        Transform tutorial = Make("TutorialUI", canvas).transform;
        Add<TutorialUI>(tutorial.gameObject);
        // This is the only text with content at load, so it is what the first screen shows.
        Text("Text", tutorial, "WASD: kretanje, E: uzmi/ostavi, F: izradi, Q: kamera, Escape: pauza. Pritisni E za početak!");
        Transform countdown = Make("CountdownToStartUI", canvas).transform;
        // The countdown and count texts start empty and stay off the printed screen until
        // something fills them.
        Add<CountdownToStartUI>(countdown.gameObject, "countdownText", Text("Text", countdown));
        Transform count = Make("CompletedCountUI", canvas).transform;
        Add<CompletedCountUI>(count.gameObject, "completedCountText", Text("Text", count));

        Transform orders = Make("CompletedComponentsManagerUI", canvas).transform;
        Transform container = Make("Container", orders).transform;
        // The template sits inside the container, whose UI hides it and clones it once per open
        // order.
        Transform template = Make("RecipeTemplate", container).transform;
        Transform icons = Make("Icons", template).transform;
        Transform icon = Make("Icon", icons).transform;
        icon.gameObject.AddComponent<Image>();
        // The template row has a name text, a guide text, and an Icons holder with one Icon Image
        // to copy per part.
        Add<ComponentRecipeUI>(template.gameObject, "name", Text("Name", template), "guide", Text("Guide", template),
            "objectSpritesContainer", icons, "objectSprite", icon);
        Add<CompletedComponentsManagerUI>(orders.gameObject, "container", container, "recipeTemplate", template);

        Transform pause = Make("GamePauseUI", canvas).transform;
        // The three pause buttons are wired through field names, as in the main menu.
        Add<GamePauseUI>(pause.gameObject, "mainMenueButton", Button("MainMenuButton", pause), "continueButton", Button("ContinueButton", pause),
            "optionsButton", Button("OptionsButton", pause));
        Transform options = Make("OptionsUI", canvas).transform;
        Add<OptionsUI>(options.gameObject, "soundEffectsButton", Button("SoundEffectsButton", options), "musicButton", Button("MusicButton", options),
            "exitButton", Button("CloseButton", options), "soundEffectsText", Text("SoundEffectsText", options), "musicText", Text("MusicText", options));
        Transform gameOver = Make("GameOverUI", canvas).transform;
        Add<GameOverUI>(gameOver.gameObject, "componentsCompletedNumber", Text("Text", gameOver), "mainMenuButton", Button("MainMenuButton", gameOver),
            "playAgainButton", Button("PlayAgainButton", gameOver));
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are relative to the parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component => Set(gameObject.AddComponent<T>(), fields);

    /// <summary>Sets fields, private ones and those of base classes too, from pairs of name and value.</summary>
    private static T Set<T>(T target, params object[] fields)
    {
        // The values come in pairs of field name and value, so an odd count runs past the end and
        // throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // The search climbs from the runtime type through its base types. A name that none of
            // them declares reaches a null type and throws.
            for (Type type = target.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // The value must be assignable to the field's type, or SetValue throws.
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    private static RocketLabSO Part<T>(string name, Transform prefabs) where T : RocketLabObject
    {
        // Each part's icon sprite is named after it, for example LimIcon.
        RocketLabSO rocketLabSO = new RocketLabSO { name = name, sprite = new Sprite { name = name + "Icon" } };
        GameObject prefab = Make(name, prefabs);
        Add<T>(prefab, "rocketLabSO", rocketLabSO);
        // The prefab link is set after the component stores the data object, and both refer to the
        // same instance, so either side sees the other.
        rocketLabSO.prefab = prefab.transform;
        return rocketLabSO;
    }

    private static T Counter<T>(string name, float x, params object[] fields) where T : BaseCounter
    {
        GameObject counter = Make(name, null, x, 0f, 1.5f);
        // Every counter stands at z = 1.5 with its top point 1 up. The extra pairs are applied
        // after counterTopPoint.
        return Set(Add<T>(counter, "counterTopPoint", Make("CounterTopPoint", counter.transform, 0f, 1f, 0f).transform), fields);
    }

    private static RecipeSO Order(string name, string description, params RocketLabSO[] components) =>
        new RecipeSO { name = name, description = description, rocketLabObjectSOList = components.ToList() };

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    private static Button Button(string name, Transform parent) => Make(name, parent).AddComponent<Button>();

    private static TextMeshProUGUI Text(string name, Transform parent, string text = "") => Add<TextMeshProUGUI>(Make(name, parent), "text", text);
}
