/*
 * Builds the main scene's assets in code: three characters, their outfits, expressions and
 * hairstyles, the scenes, the story arcs and the sounds. CreateAssets gathers them into an Assets
 * object, which Load hands to the managers as their serialized fields. Every sprite object is made
 * by Child under the inactive prefabs root, so none of them ever wakes. CreateIntro and
 * CreateDaily fill the shared Scenes list as they go, and the new game scene is read from that
 * list before the training scenes are appended, so the order of those calls decides which scene a
 * new game starts with.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main scene's assets, as Unity's asset files would hold them: sounds, characters with their
/// outfits, expressions and hairstyles, scenes and story arcs.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// The assets that the scene's managers hold.
    /// </summary>
    private sealed class Assets
    {
        /// <summary>
        /// Given to AudioManager.Sounds when the audio manager is built.
        /// </summary>
        public List<Sound> Sounds;
        /// <summary>
        /// Set as GameManager's serialized characters field.
        /// </summary>
        public List<Character> Characters;
        /// <summary>
        /// Set as GameManager's scenes field. It ends up holding Welcome at index 0, the four daily
        /// visits at 1 to 4, and the three training scenes at 5 to 7.
        /// </summary>
        public List<Scene> Scenes;
        /// <summary>
        /// Set as GameManager's newGameScene. It is the same object as the first entry of Scenes.
        /// </summary>
        public Scene NewGameScene;
        /// <summary>
        /// Set as StoryManager's storyArcs field, intro first and then daily.
        /// </summary>
        public List<StoryArc> StoryArcs;
    }

    /// <summary>
    /// The three characters, the intro and daily arcs with their scenes, the training scenes and
    /// the sounds.
    /// </summary>
    private static Assets CreateAssets(GameObject prefabs)
    {
        // The player's one outfit item and one underwear item are both defaults that cost 0, so
        // Item leaves both worn and owned.
        Character mc = CreateCharacter(prefabs, "mc", "Player",
            CreateOutfit("MC Outfit", Item(prefabs, "Suit", ClothingSlot.Top, true, 0, SpriteLayers.Clothing)),
            CreateOutfit("MC Underwear", Item(prefabs, "Vest", ClothingSlot.Top, true, 0, SpriteLayers.Underwear)));
        // The student has the only optional items. Hat is not worn but is owned because it costs
        // 0. Shoes (50), Jacket (1000) and Stockings (30) start neither worn nor owned.
        Character girl = CreateCharacter(prefabs, "girl", "Student",
            CreateOutfit("Girl Outfit",
                Item(prefabs, "Shirt", ClothingSlot.Top, true, 0, SpriteLayers.Clothing),
                Item(prefabs, "Skirt", ClothingSlot.Bottom, true, 0, SpriteLayers.Clothing),
                Item(prefabs, "Socks", ClothingSlot.Legs, true, 0, SpriteLayers.Clothing),
                Item(prefabs, "Hat", ClothingSlot.Head, false, 0, SpriteLayers.Clothing),
                Item(prefabs, "Shoes", ClothingSlot.Feet, false, 50, SpriteLayers.Clothing),
                Item(prefabs, "Jacket", ClothingSlot.Top, false, 1000, SpriteLayers.Clothing)),
            CreateOutfit("Girl Underwear",
                Item(prefabs, "Undershirt", ClothingSlot.Top, true, 0, SpriteLayers.Underwear),
                Item(prefabs, "Underpants", ClothingSlot.Bottom, true, 0, SpriteLayers.Underwear),
                Item(prefabs, "Stockings", ClothingSlot.Legs, false, 30, SpriteLayers.Underwear)));
        Character mistress = CreateCharacter(prefabs, "mistress", "Headmistress",
            CreateOutfit("Mistress Outfit", Item(prefabs, "Dress", ClothingSlot.Top, true, 0, SpriteLayers.Clothing)),
            CreateOutfit("Mistress Underwear", Item(prefabs, "Slip", ClothingSlot.Top, true, 0, SpriteLayers.Underwear)));

        Assets assets = new Assets();
        assets.Sounds = CreateSounds();
        assets.Characters = new List<Character> { mc, girl, mistress };
        // The list starts empty. CreateIntro and CreateDaily add to it while the StoryArcs
        // initializer below runs them in order.
        assets.Scenes = new List<Scene>();
        assets.StoryArcs = new List<StoryArc>
        {
            CreateIntro(prefabs, mc, girl, mistress, assets.Scenes),
            CreateDaily(mistress, assets.Scenes)
        };
        // Index 0 holds Welcome because CreateIntro runs first and adds it before any other scene.
        // Swapping the two arcs would make a daily visit the new game scene.
        assets.NewGameScene = assets.Scenes[0];
        // The training scenes are appended only after NewGameScene is taken, so they land at the
        // end of the list.
        assets.Scenes.AddRange(CreateTrainingScenes(mc, girl));
        return assets;
    }

    #region Sounds
    /// <summary>
    /// Only the three music tracks loop, and hover is the only sound given its own volume of 0.5.
    /// The other fields keep whatever Sound initialises them to.
    /// </summary>
    private static List<Sound> CreateSounds()
    {
        return new List<Sound>
        {
            new Sound { Name = "Title", AudioClip = Resources.Load<AudioClip>("Music/title"), Loop = true },
            new Sound { Name = "Ambient Nature", AudioClip = Resources.Load<AudioClip>("Music/ambient_nature"), Loop = true },
            new Sound { Name = "Lesson", AudioClip = Resources.Load<AudioClip>("Music/lesson"), Loop = true },
            new Sound { Name = "hover", AudioClip = Resources.Load<AudioClip>("Music/hover"), Volume = 0.5f },
            new Sound { Name = "click", AudioClip = Resources.Load<AudioClip>("Music/click") },
            new Sound { Name = "Bell", AudioClip = Resources.Load<AudioClip>("Music/bell") }
        };
    }
    #endregion

    #region Characters
    /// <summary>
    /// A character with its prefab ("Base" and "HeadCamera"), hairstyle, blink sprite, the four
    /// expression presets in the order of ExpressionPresets, and one outfit and underwear.
    /// </summary>
    private static Character CreateCharacter(GameObject prefabs, string name, string displayName, Outfit outfit, Outfit underwear)
    {
        // name is the asset's object name, for example "girl"; Name is the text shown for the
        // character, for example "Student".
        Character character = ScriptableObject.CreateInstance<Character>();
        character.name = name;
        character.Name = displayName;

        // The prefab is named after the character and sits under the prefabs root. Its Base sprite
        // path follows the name, so "girl" loads Sprites/Characters/girl.
        GameObject prefab = Child(prefabs, name);
        SpritePrefab(prefab, "Base", $"Sprites/Characters/{name}");
        // HeadCamera sits 700 units above the prefab's origin.
        Child(prefab, "HeadCamera").transform.localPosition = new Vector3(0, 700, 0);
        character.Prefab = prefab;

        character.Hairstyle = ScriptableObject.CreateInstance<Hairstyle>();
        character.Hairstyle.name = $"{name} Hair";
        // Each call makes a new "Hair" object under the prefabs root, so the three characters get
        // three objects of that name. The same goes for "Blink" below.
        character.Hairstyle.Style = SpritePrefab(prefabs, "Hair", $"Sprites/Hair/{name}");
        character.BlinkSprite = SpritePrefab(prefabs, "Blink", "Sprites/Face/eyes_closed");

        character.Expressions = new List<ExpressionPreset>();
        // The four mouths are in ExpressionPresets order, so Neutral maps to index 0 through
        // Furious at index 3. Custom has no entry here.
        foreach (string mouth in new[] { "mouth_neutral", "mouth_happy", "mouth_angry", "mouth_furious" })
        {
            ExpressionPreset preset = ScriptableObject.CreateInstance<ExpressionPreset>();
            preset.name = $"{name} {mouth}";
            // Every preset builds its own Brow, Eyes and Mouth objects, so each character gets
            // four copies of the brow and eye sprites.
            preset.Expression = CreateExpression(prefabs, mouth);
            character.Expressions.Add(preset);
        }

        character.Outfit = outfit;
        // The outfit lists hold only the outfit worn at the start, as the same object.
        character.Outfits = new List<Outfit> { outfit };
        character.Underwear = underwear;
        character.Underwears = new List<Outfit> { underwear };
        return character;
    }

    private static Expression CreateExpression(GameObject prefabs, string mouth)
    {
        return new Expression
        {
            Brow = SpritePrefab(prefabs, "Brow", "Sprites/Face/brow"),
            Eyes = SpritePrefab(prefabs, "Eyes", "Sprites/Face/eyes"),
            Mouth = SpritePrefab(prefabs, "Mouth", $"Sprites/Face/{mouth}"),
            CanBlink = true
        };
    }

    /// <summary>
    /// The items are added to the outfit's existing Clothing list, in the order they are passed.
    /// </summary>
    private static Outfit CreateOutfit(string name, params Clothing[] clothing)
    {
        Outfit outfit = ScriptableObject.CreateInstance<Outfit>();
        outfit.name = name;
        outfit.Clothing.AddRange(clothing);
        return outfit;
    }

    /// <summary>
    /// One item, worn when it is a default and owned when it costs nothing, as Outfit.Reset leaves
    /// it.
    /// </summary>
    private static Clothing Item(GameObject prefabs, string name, ClothingSlot slot, bool isDefault, int cost, SpriteLayers layer)
    {
        // Worked cases: Shirt (default, 0) is worn and owned, Hat (not default, 0) is owned but
        // not worn, and Shoes (not default, 50) is neither.
        Clothing clothing = new Clothing
        {
            Name = name,
            ClothingSlot = slot,
            IsDefault = isDefault,
            IsEnabled = isDefault,
            IsBought = cost == 0,
            CostToBuy = cost
        };
        // The sprite path comes from the item name in lower case with spaces turned into
        // underscores, so "Gym Shirt" becomes Sprites/Clothing/gym_shirt.
        string sprite = $"Sprites/Clothing/{name.ToLower().Replace(' ', '_')}";
        // Each item gets one prefab, and its ClothingLayer field is given the SpriteLayers value
        // passed in, Clothing or Underwear.
        clothing.ClothingPrefabs.Add(new ClothingPrefab { Prefab = SpritePrefab(prefabs, name, sprite), ClothingLayer = layer });
        return clothing;
    }

    private static GameObject SpritePrefab(GameObject parent, string name, string sprite)
    {
        GameObject prefab = Child(parent, name);
        prefab.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite);
        return prefab;
    }
    #endregion

    #region Scenes and Stories
    /// <summary>
    /// Arc "Game Intro": a scene of two stages whose end shows a message and pays, then a story
    /// that follows it and gives experience, stress and a time step, played or skipped.
    /// </summary>
    private static StoryArc CreateIntro(GameObject prefabs, Character mc, Character girl, Character mistress, List<Scene> scenes)
    {
        // This outfit belongs to no character's Outfits list. It is used only as the student's
        // TempOutfit in the Arrival stage.
        Outfit gymClothes = CreateOutfit("Gym Clothes",
            Item(prefabs, "Gym Shirt", ClothingSlot.Top, true, 0, SpriteLayers.Clothing),
            Item(prefabs, "Gym Shorts", ClothingSlot.Bottom, true, 0, SpriteLayers.Clothing));

        Scene welcome = CreateScene("Welcome", SceneTypes.None,
            new Stage
            {
                StageId = "Arrival",
                Background = Resources.Load<Sprite>("Sprites/Backgrounds/entrance_noon"),
                BGM = Resources.Load<AudioClip>("Music/lesson"),
                Speaker = mistress,
                CharacterSceneData =
                {
                    new CharacterSceneData(mistress) { Position = Position.Left, IsFacingLeft = false },
                    new CharacterSceneData(girl)
                    {
                        Position = Position.Right,
                        Expression = ExpressionPresets.Happy,
                        TempOutfit = new TempOutfit(gymClothes)
                    }
                },
                Statements =
                {
                    Say("[intro welcome], [mc].", start: Effects.Fade),
                    Say("[intro student], [girl].", end: Effects.Shake)
                }
            },
            new Stage
            {
                StageId = "Greeting",
                Background = Resources.Load<Sprite>("Sprites/Backgrounds/office"),
                Speaker = girl,
                CharacterSceneData =
                {
                    new CharacterSceneData(mc) { Position = Position.Left, IsFacingLeft = false },
                    new CharacterSceneData(girl)
                    {
                        Position = Position.Right,
                        Expression = ExpressionPresets.Custom,
                        CustomExpression = CreateExpression(prefabs, "mouth_shy")
                    }
                },
                Statements =
                {
                    Say("[intro greeting], [mc].", start: Effects.Sound),
                    Say("[intro lessons]")
                }
            });

        // Added first, which is what makes it Scenes[0] in CreateAssets.
        scenes.Add(welcome);

        // The intro plays on the map, so that the title menu, shown by Escape, does not start it
        // again.
        StoryArc intro = CreateStoryArc("Game Intro");
        // Completing Welcome shows the intro message and pays 50.
        intro.Stories.Add(new Story(intro)
        {
            Name = "Welcome",
            LocationTrigger = Location.Map,
            Scenes = { welcome },
            OnComplete = { new DisplayMessage { Message = "[intro complete]" }, new MoneyReward { Money = 50 } }
        });
        // First Lesson requires the story named "Welcome" and has no scenes. Because both flags
        // are set (Complete | Skip, value 3), it advances time by one step whether it is played or
        // skipped.
        intro.Stories.Add(new Story(intro)
        {
            Name = "First Lesson",
            LocationTrigger = Location.Map,
            StoryRequirements = { "Welcome" },
            OnComplete =
            {
                new SkillData { HasSkillData = true, SkillType = SkillType.Discipline, ExperienceValue = 0.5f },
                new ModifyStress { Stress = 0.1f },
                new AdvanceTime { OnCompleted = DoOnComplete.Complete | DoOnComplete.Skip, TimesToAdvance = 1 }
            }
        });

        return intro;
    }

    /// <summary>
    /// Arc "Daily": the headmistress pays and moves the clock on, at any hour.
    /// </summary>
    private static StoryArc CreateDaily(Character mistress, List<Scene> scenes)
    {
        // One visit a time of day: a story records the slot after its own time step as its
        // completion, so each visit is open again at its own time the next day.
        StoryArc daily = CreateStoryArc("Daily");
        // One scene and one story for each of the four times of day, which makes four visits.
        foreach (TimeOfDay time in new[] { TimeOfDay.Morning, TimeOfDay.Afternoon, TimeOfDay.Evening, TimeOfDay.Night })
        {
            // For example, Morning gives the key "morning" and the text "[visit morning]".
            string key = time.ToString().ToLower();
            Scene visit = CreateScene($"{time} Visit", SceneTypes.None,
                new Stage
                {
                    StageId = $"{time} Visit",
                    Speaker = mistress,
                    CharacterSceneData = { new CharacterSceneData(mistress) },
                    Statements = { Say($"[visit {key}]") }
                });
            scenes.Add(visit);
            // Each visit triggers in the headmistress's office at its own time of day. Repeatable
            // keeps it available after completion, and each visit pays 20 and advances time by one
            // step.
            daily.Stories.Add(new Story(daily)
            {
                Name = $"{time} Visit",
                LocationTrigger = Location.MistressOffice,
                TimeOfDayTrigger = time,
                Scenes = { visit },
                OnComplete =
                {
                    new Repeatable(),
                    new MoneyReward { Money = 20 },
                    new AdvanceTime { OnCompleted = DoOnComplete.Complete | DoOnComplete.Skip, TimesToAdvance = 1 }
                }
            });
        }

        return daily;
    }

    /// <summary>
    /// The scene that starts every training, and a level-0 training scene of each type.
    /// </summary>
    private static List<Scene> CreateTrainingScenes(Character mc, Character girl)
    {
        // Its HypnoStart type is what lets it be picked as the scene that opens every training.
        Scene hypnoStart = CreateScene("Lesson Start", SceneTypes.HypnoStart,
            new Stage
            {
                StageId = "Lesson Start",
                CharacterSceneData = { new CharacterSceneData(girl) },
                Statements = { Say("[lesson start]", start: Effects.Flashbang) }
            });
        // A Discipline-type scene in which the student is angry, ending in a blackout.
        Scene discipline = CreateScene("Discipline Lesson", SceneTypes.Discipline,
            new Stage
            {
                StageId = "Discipline",
                Speaker = mc,
                CharacterSceneData = { new CharacterSceneData(girl) { Expression = ExpressionPresets.Angry } },
                Statements = { Say("[discipline lesson]", end: Effects.Blackout) }
            });
        // A Charm-type scene in which the student is happy, with no effects.
        Scene charm = CreateScene("Charm Lesson", SceneTypes.Charm,
            new Stage
            {
                StageId = "Charm",
                Speaker = mc,
                CharacterSceneData = { new CharacterSceneData(girl) { Expression = ExpressionPresets.Happy } },
                Statements = { Say("[charm lesson]") }
            });

        return new List<Scene> { hypnoStart, discipline, charm };
    }

    private static Scene CreateScene(string name, SceneTypes sceneType, params Stage[] stages)
    {
        Scene scene = ScriptableObject.CreateInstance<Scene>();
        scene.name = name;
        // The scene type is stored on the scene's CorruptionRequirement, and the rest of that
        // requirement keeps its own initial values.
        scene.CorruptionRequirement.sceneType = sceneType;
        scene.Stages.AddRange(stages);
        return scene;
    }

    /// <summary>
    /// A statement with the effects it starts and ends with, made as the editor makes them.
    /// </summary>
    private static Statement Say(string text, Effects start = Effects.None, Effects end = Effects.None)
    {
        // Each side stores both its Effects value and a built Effect; when the value is None, the
        // built effect is null.
        return new Statement
        {
            Text = text,
            StartType = start,
            EndType = end,
            StartingEffect = CreateEffect(start),
            EndingEffect = CreateEffect(end)
        };
    }

    private static Effect CreateEffect(Effects type)
    {
        if (type == Effects.None)
        {
            return null;
        }

        // EffectBuilder makes the effect for its type. Only the Sound effect is then given a clip,
        // the bell, through its serialized soundEffect field.
        Effect effect = EffectBuilder.CreateEffect(type);
        if (type == Effects.Sound)
        {
            Engine.SetSerialized(effect, "soundEffect", Resources.Load<AudioClip>("Music/bell"));
        }

        return effect;
    }

    private static StoryArc CreateStoryArc(string name)
    {
        StoryArc storyArc = ScriptableObject.CreateInstance<StoryArc>();
        storyArc.name = name;
        // The list is created here so that the arc builders can add stories to it straight away.
        storyArc.Stories = new List<Story>();
        return storyArc;
    }
    #endregion
}
