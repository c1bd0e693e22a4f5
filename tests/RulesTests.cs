/*
 * Runs the game's own classes through xUnit facts covering the calendar, money, stress and skill
 * changes with their on-screen notices, story requirements and triggers, on-complete handlers,
 * text replacement, the audio stream, and the save file's round trip. The constructor gives every
 * fact a reset engine and its own temporary persistentDataPath, and Dispose resets the engine
 * again before deleting that folder. Scene objects are created inactive, get their serialized
 * fields through Engine.SetSerialized, and are then activated, so their wake-up code sees filled
 * fields. Most facts end by asserting Engine.Exceptions is empty, so errors recorded by the engine
 * during the fact also fail it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on, through the game's own classes: the calendar, the player's stats,
/// story requirements and triggers, the on-complete handlers, text replacement, the audio stream
/// and the save lines. Objects are built through the stand-in as the game's scene would hold them.
/// </summary>
public class RulesTests : IDisposable
{
    /// <summary>
    /// A new Guid per instance gives each fact its own folder, so no two facts share a save file.
    /// </summary>
    private readonly string dataPath;
    /// <summary>
    /// Set by BuildNotices; NoticeTexts reads this object's children, so a fact that checks notices
    /// must call BuildNotices or BuildGame first.
    /// </summary>
    private VerticalNoticeComponent notices;

    /// <summary>
    /// The file the game is expected to write under persistentDataPath; the save fact reads and
    /// edits it, and Dispose deletes it.
    /// </summary>
    private string SaveFile => Path.Combine(dataPath, "save.dat");

    public RulesTests()
    {
        // Custom stress messages format a float: keep the decimal point fixed.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // Reset comes before anything else so no object from an earlier fact is still around when
        // this one builds its scene.
        Engine.Reset();
        dataPath = Path.Combine(Path.GetTempPath(), "rules-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        // Points the game's saving at the temporary folder instead of a real user folder.
        Application.persistentDataPath = dataPath;
        GameManager.IsLoaded = false;
        // Dates and keys are expected in English unless a fact switches language itself.
        TextReplacer.SetLanguage(Languages.English);
    }

    public void Dispose()
    {
        // Nothing may save on the way out, and the objects end before their folder goes.
        GameManager.IsLoaded = false;
        Engine.Reset();
        // File.Delete does not throw when the file is absent, which covers facts that never save.
        File.Delete(SaveFile);
        Directory.Delete(dataPath, true);
    }

    #region Calendar
    [Fact]
    public void AdvanceTime_StepsThroughTheDay_IntoTheNextMonth_AndOverTheYearsEnd()
    {
        // StartingDate is Morning, Monday, August 1, as the string asserted in the next fact
        // shows.
        DateData date = DateData.StartingDate;
        List<TimeOfDay> times = new List<TimeOfDay>();
        for (int i = 0; i < 4; i++)
        {
            date.AdvanceTime();
            times.Add(date.TimeOfDay);
        }

        // Night is the last slot: the fourth advance wraps to Morning and moves the day, so Monday
        // August 1 becomes Tuesday August 2.
        Assert.Equal(new[] { TimeOfDay.Afternoon, TimeOfDay.Evening, TimeOfDay.Night, TimeOfDay.Morning }, times);
        AssertDate(date, TimeOfDay.Morning, WeekDays.Tuesday, Month.August, 2);

        DateData endOfAugust = new DateData { TimeOfDay = TimeOfDay.Night, WeekDay = WeekDays.Wednesday, Month = Month.August, Day = 31 };
        endOfAugust.AdvanceTime();
        // August 31 at Night rolls to September 1, and Wednesday to Thursday.
        AssertDate(endOfAugust, TimeOfDay.Morning, WeekDays.Thursday, Month.September, 1);

        DateData endOfFebruary = new DateData { TimeOfDay = TimeOfDay.Night, WeekDay = WeekDays.Monday, Month = Month.February, Day = 28 };
        endOfFebruary.AdvanceTime();
        // February 28 rolls straight to March 1, so February is treated as 28 days.
        AssertDate(endOfFebruary, TimeOfDay.Morning, WeekDays.Tuesday, Month.March, 1);

        DateData yearsEnd = new DateData { TimeOfDay = TimeOfDay.Night, WeekDay = WeekDays.Saturday, Month = Month.December, Day = 31 };
        yearsEnd.AdvanceTime();
        // December 31 wraps to January 1 and Saturday to Sunday.
        AssertDate(yearsEnd, TimeOfDay.Morning, WeekDays.Sunday, Month.January, 1);
    }

    [Fact]
    public void DateToString_ReadsTheLocalisationFile_WithEnglishOrdinals()
    {
        // The format is time of day, short month, short weekday, then the day with its ordinal.
        Assert.Equal("Morning Aug Mon 1st", DateData.StartingDate.ToString());

        (int day, string expected)[] days =
        {
            (2, "Night Dec Sat 2nd"),
            (3, "Night Dec Sat 3rd"),
            (4, "Night Dec Sat 4th"),
            (11, "Night Dec Sat 11th"),
            (12, "Night Dec Sat 12th"),
            (13, "Night Dec Sat 13th"),
            (21, "Night Dec Sat 21st"),
            (22, "Night Dec Sat 22nd"),
        };

        // 11, 12 and 13 take "th" while 21 and 22 go back to "st" and "nd", so the ordinal depends
        // on more than the last digit.
        foreach ((int day, string expected) in days)
        {
            DateData date = new DateData { TimeOfDay = TimeOfDay.Night, WeekDay = WeekDays.Saturday, Month = Month.December, Day = day };
            Assert.Equal(expected, date.ToString());
        }
    }
    #endregion

    #region GameData
    [Fact]
    public void Money_NeverDropsBelowZero_AndEachChangeShowsItsNotice()
    {
        BuildNotices();
        GameData data = new GameData();
        data.NewGame();
        List<int> seen = new List<int>();
        data.OnMoneyChanged += money => seen.Add(money);

        // New games start with 100, so -150 stops at 0; the notice still shows the requested 150,
        // not the 100 actually lost.
        data.ModifyMoney(-150);
        Assert.Equal(0, data.Money);

        data.ModifyMoney(25);
        // A zero change still raises OnMoneyChanged (the second 25 in seen) but adds no notice.
        data.ModifyMoney(0);
        // With a message, the notice shows that message in place of the amount.
        data.ModifyMoney(5, "Tip");

        Assert.Equal(30, data.Money);
        Assert.Equal(new[] { 0, 25, 25, 30 }, seen);
        // Notices hold the raw bracket keys; replacing them with words is not asserted here.
        Assert.Equal(new[] { "- [$]150", "+ [$]25", "Tip" }, NoticeTexts());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Stress_StaysWithinZeroAndOne_AndEachChangeShowsItsNotice()
    {
        BuildNotices();
        GameData data = new GameData();
        data.NewGame();
        List<float> seen = new List<float>();
        data.OnStressChanged += stress => seen.Add(stress);

        // 0.9 + 0.3 would be 1.2 and is held at 1.0; the event reports the clamped value.
        data.ModifyStress(0.9f);
        data.ModifyStress(0.3f);
        Assert.Equal(1.0f, data.Stress);

        // -2.0 from 1.0 is held at 0.0.
        data.ModifyStress(-2.0f);
        Assert.Equal(0.0f, data.Stress);

        data.ModifyStress(0.0f);

        Assert.Equal(new[] { 0.9f, 1.0f, 0.0f, 0.0f }, seen);
        // Stress notices show only the direction, never the amount, and the zero change adds none.
        Assert.Equal(new[] { "+ [stress]", "+ [stress]", "- [stress]" }, NoticeTexts());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Experience_LevelsTheSkillUp_AndCorruptionFollowsTheSkills()
    {
        BuildNotices();
        GameData data = new GameData();
        data.NewGame();
        List<(SkillType, bool)> seen = new List<(SkillType, bool)>();
        data.OnSkillChanged += (skill, inPlay) => seen.Add((skill.SkillType, inPlay));
        Skill discipline = data.GetSkillByType(SkillType.Discipline);
        Skill charm = data.GetSkillByType(SkillType.Charm);
        Assert.Equal(0.0f, data.Corruption);

        // 0.8 stays below one whole level, so Discipline is still level 0.
        data.AddExperience(SkillType.Discipline, 0.8f);
        Assert.Equal(0, discipline.Level);

        // 0.8 + 0.5 = 1.3: one level is taken and 0.3 carries over, so corruption becomes (1 +
        // 0.3) / 2 = 0.65.
        data.AddExperience(discipline, 0.5f);
        Assert.Equal(1, discipline.Level);
        Assert.Equal(0.3f, discipline.Experience, 4);
        Assert.Equal((1 + 0.3f) / 2, data.Corruption, 4);

        // Exactly 1.0 gives level 1 with 0 left, and corruption (1 + 0.3 + 1) / 2 = 1.15, which is
        // not held at one.
        data.AddExperience(SkillType.Charm, 1.0f);
        Assert.Equal(1, charm.Level);
        Assert.Equal(0.0f, charm.Experience, 4);
        Assert.Equal((1 + 0.3f + 1) / 2, data.Corruption, 4);

        // Both AddExperience overloads, by type and by Skill object, raise OnSkillChanged with
        // true.
        Assert.Equal(new[] { (SkillType.Discipline, true), (SkillType.Discipline, true), (SkillType.Charm, true) }, seen);
        Assert.Equal(new[] { "+ [discipline]", "+ [discipline]", "+ [charm]" }, NoticeTexts());
        Assert.Empty(Engine.Exceptions);
    }
    #endregion

    #region Story requirements and triggers
    [Fact]
    public void Requirements_CorruptionAndStress_AtLeastOrStrictlyBelow()
    {
        BuildGame();
        Story story = MakeArc("Arc", "Story").Stories[0];
        GameData data = GameManager.GameData;

        story.CorruptionRequirement = 0.5f;
        data.GetSkillByType(SkillType.Discipline).Level = 1;
        // Discipline level 1 gives corruption 0.5, which equals the requirement; with
        // CorruptionIsGreater left at its default the check is "at least", so it passes.
        Assert.True(story.RequirementsMet());
        story.CorruptionIsGreater = false;
        // Set to false, the check becomes "strictly below", and 0.5 is not below 0.5.
        Assert.False(story.RequirementsMet());

        data.GetSkillByType(SkillType.Discipline).Level = 0;
        data.GetSkillByType(SkillType.Discipline).Experience = 0.4f;
        // Level 0 with 0.4 experience gives corruption 0.2, below 0.5.
        Assert.True(story.RequirementsMet());
        story.CorruptionIsGreater = true;
        Assert.False(story.RequirementsMet());

        // A zero corruption requirement passes here because 0.2 is at least 0.
        story.CorruptionRequirement = 0.0f;
        story.StressRequirement = 0.5f;
        data.ModifyStress(0.5f);
        // Stress 0.5 meets a 0.5 requirement under "at least".
        Assert.True(story.RequirementsMet());
        story.StressIsGreater = false;
        Assert.False(story.RequirementsMet());

        // Stress falls to 0.3, which passes "strictly below" and fails "at least".
        data.ModifyStress(-0.2f);
        Assert.True(story.RequirementsMet());
        story.StressIsGreater = true;
        Assert.False(story.RequirementsMet());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Requirements_SkillLevels_AndRequiredStories()
    {
        BuildGame();
        StoryArc arc = MakeArc("Arc", "First", "Second");
        Story second = arc.Stories[1];
        Skill charm = GameManager.GameData.GetSkillByType(SkillType.Charm);

        // A required Skill compares by level: Charm 1 fails a level 2 requirement, Charm 2 passes.
        second.SkillRequirements.Add(new Skill(SkillType.Charm) { Level = 2 });
        charm.Level = 1;
        Assert.False(second.RequirementsMet());
        charm.Level = 2;
        Assert.True(second.RequirementsMet());

        // Stories are required by name; completing "First" through OnCompleted satisfies it.
        second.StoryRequirements.Add("First");
        Assert.False(second.RequirementsMet());
        arc.Stories[0].OnCompleted();
        Assert.True(second.RequirementsMet());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Triggers_Location_TimeOfDay_WeekDay_WithNoneAsAny()
    {
        BuildGame();
        Story story = MakeArc("Arc", "Story").Stories[0];
        GameData data = GameManager.GameData;
        GameState[] states = (GameState[])Enum.GetValues(typeof(GameState));

        // With no triggers set, every GameState passes.
        Assert.All(states, state => Assert.True(story.RequirementsMet(state)));

        (Location location, GameState state)[] rooms =
        {
            (Location.Map, GameState.Map),
            (Location.Office, GameState.Office),
            (Location.MistressOffice, GameState.MistressOffice),
            (Location.DressingRoom, GameState.DressingRoom),
        };
        // Each location trigger admits exactly one matching state and rejects all others.
        foreach ((Location location, GameState room) in rooms)
        {
            story.LocationTrigger = location;
            Assert.Equal(new[] { room }, states.Where(state => story.RequirementsMet(state)));
        }

        story.LocationTrigger = Location.None;
        story.TimeOfDayTrigger = TimeOfDay.Afternoon;
        Assert.False(story.RequirementsMet(GameState.Map));
        // Morning to Afternoon matches the trigger; the next advance to Evening no longer does.
        data.AdvanceTime();
        Assert.True(story.RequirementsMet(GameState.Map));
        data.AdvanceTime();
        Assert.False(story.RequirementsMet(GameState.Map));

        story.TimeOfDayTrigger = TimeOfDay.None;
        story.WeekDayTrigger = WeekDays.Tuesday;
        Assert.False(story.RequirementsMet(GameState.Map));
        // From Evening, two advances reach Night and then Tuesday Morning.
        data.AdvanceTime();
        data.AdvanceTime();
        Assert.True(story.RequirementsMet(GameState.Map));

        // The triggers passing is not enough: the other requirements still count.
        story.StressRequirement = 0.5f;
        // Stress is 0 here, so a 0.5 "at least" stress requirement fails even though every trigger
        // matches.
        Assert.False(story.RequirementsMet(GameState.Map));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GetValid_LeavesOutCompletedStories_AndInDialogGivesOnlyPlayDuringDialog()
    {
        BuildGame();
        StoryArc arc = MakeArc("Arc", "Done", "Open", "Talk", "Office");
        arc.Stories[0].PlayDuringDialog = true;
        // A completed story is left out even when it would play during dialog.
        arc.Stories[0].OnCompleted();
        arc.Stories[2].PlayDuringDialog = true;
        arc.Stories[3].LocationTrigger = Location.Office;

        // Stories come back in arc order; "Talk" appears on the map too, so PlayDuringDialog does
        // not keep a story out of other states.
        Assert.Equal(new[] { "Open", "Talk" }, arc.GetValid(GameState.Map).Select(s => s.Name));
        Assert.Equal(new[] { "Open", "Talk", "Office" }, arc.GetValid(GameState.Office).Select(s => s.Name));
        // In Dialog only PlayDuringDialog stories are returned, and triggers like Office's
        // location are not enough.
        Assert.Equal(new[] { "Talk" }, arc.GetValid(GameState.Dialog).Select(s => s.Name));
        Assert.Empty(Engine.Exceptions);
    }
    #endregion

    #region On-complete handlers
    [Fact]
    public void AdvanceTimeHandler_FollowsItsFlags_ForPlayedAndSkippedStories()
    {
        // The handler moves the clock two slots, so an applied handler takes Morning to Evening.
        // Complete acts only on played stories, Skip only on skipped ones, both flags on either,
        // and None on neither.
        BuildGame();
        (DoOnComplete flags, bool skipped, TimeOfDay expected)[] cases =
        {
            (DoOnComplete.None, false, TimeOfDay.Morning),
            (DoOnComplete.None, true, TimeOfDay.Morning),
            (DoOnComplete.Complete, false, TimeOfDay.Evening),
            (DoOnComplete.Complete, true, TimeOfDay.Morning),
            (DoOnComplete.Skip, false, TimeOfDay.Morning),
            (DoOnComplete.Skip, true, TimeOfDay.Evening),
            (DoOnComplete.Complete | DoOnComplete.Skip, false, TimeOfDay.Evening),
            (DoOnComplete.Complete | DoOnComplete.Skip, true, TimeOfDay.Evening),
        };

        foreach ((DoOnComplete flags, bool skipped, TimeOfDay expected) in cases)
        {
            // NewGame puts the clock back to Morning before each case.
            GameManager.GameData.NewGame();
            Story story = MakeArc("Arc", "Story").Stories[0];
            story.OnComplete.Add(new AdvanceTime { OnCompleted = flags, TimesToAdvance = 2 });

            story.OnCompleted(skipped);

            // Assert.True with a message names the failing flags and skip state, which a bare
            // Assert.Equal would not.
            Assert.True(expected == GameManager.GameData.DateData.TimeOfDay, $"{flags}, skipped {skipped}");
        }

        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Repeatable_ReopensTheStory_OncePerTimeSlot_AndFollowsItsRequirements()
    {
        BuildGame();
        StoryArc arc = MakeArc("Arc", "Chat");
        Story chat = arc.Stories[0];
        chat.OnComplete.Add(new Repeatable());
        chat.OnComplete.Add(new MoneyReward { Money = 10 });

        // Repeatable leaves the story not completed, while the reward in the same list still pays:
        // 100 becomes 110.
        chat.OnCompleted();
        Assert.False(chat.Completed);
        Assert.Equal(110, GameManager.GameData.Money);

        // A second completion in the same time slot pays nothing.
        chat.OnCompleted();
        Assert.Equal(110, GameManager.GameData.Money);

        // In the next time slot the story pays again, so money reaches 120.
        GameManager.GameData.AdvanceTime();
        chat.OnCompleted();
        Assert.Equal(120, GameManager.GameData.Money);

        chat.StressRequirement = 0.5f;
        // With stress 0 failing the 0.5 requirement, GetValid returns nothing and the story reads
        // as completed.
        Assert.Empty(arc.GetValid(GameState.Map));
        Assert.True(chat.Completed);

        GameManager.GameData.ModifyStress(0.6f);
        // Once stress 0.6 meets the requirement, GetValid returns the story again and it reads as
        // not completed.
        Assert.Equal(new[] { "Chat" }, arc.GetValid(GameState.Map).Select(s => s.Name));
        Assert.False(chat.Completed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoneyAndStressRewards_ShowTheDefaultOrTheirOwnMessage()
    {
        BuildGame();
        Story story = MakeArc("Arc", "Story").Stories[0];
        story.OnComplete.Add(new MoneyReward { Money = 30 });
        story.OnComplete.Add(new MoneyReward { Money = 20, Message = "Bonus {0}" });
        story.OnComplete.Add(new ModifyStress { Stress = 0.25f });
        story.OnComplete.Add(new ModifyStress { Stress = -0.1f, Message = "Calm {0}" });

        // Passing true marks the story skipped; these rewards apply anyway.
        story.OnCompleted(true);

        // 100 + 30 + 20 = 150 money, and 0.25 - 0.1 = 0.15 stress.
        Assert.Equal(150, GameManager.GameData.Money);
        Assert.Equal(0.15f, GameManager.GameData.Stress, 4);
        // A custom message fills {0} with the amount; "-0.1" relies on the invariant culture set
        // in the constructor.
        Assert.Equal(new[] { "+ [$]30", "Bonus 20", "+ [stress]", "Calm -0.1" }, NoticeTexts());
        Assert.Empty(Engine.Exceptions);
    }
    #endregion

    #region TextReplacer
    [Fact]
    public void Replace_GivesEachKeyInTheChosenLanguage_AndTurnsEscapesIntoCharacters()
    {
        // Language is read from OptionsMenuManager, so one must exist before switching.
        BuildOptions();
        OptionsMenuManager.Language = (int)Languages.English;
        // Every occurrence of a key is replaced, [$] becomes "$", and unknown bracketed text is
        // left as it stands.
        Assert.Equal("Buy $12 - Buy", TextReplacer.Replace("[buy] [$]12 - [buy]"));
        Assert.Equal("no keys here", TextReplacer.Replace("no keys here"));
        Assert.Equal("[no such key] Buy", TextReplacer.Replace("[no such key] [buy]"));

        OptionsMenuManager.Language = (int)Languages.Spanish;
        Assert.Equal("Comprar $12 - Comprar", TextReplacer.Replace("[buy] [$]12 - [buy]"));
        // A second options manager, as a reloaded scene holds, keeps the language chosen.
        BuildOptions();
        Assert.Equal("Comprar", TextReplacer.Replace("[buy]"));
        // Date words follow the language, but the ordinal suffix stays English.
        Assert.Equal("Mañana Ago Lun 1st", DateData.StartingDate.ToString());

        // A stored escape becomes the character it stands for: the credits text holds \n.
        OptionsMenuManager.Language = (int)Languages.English;
        Assert.Equal("Made by the game's team.\nArt and sound are placeholders.", TextReplacer.Replace("[credits text]"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Replace_CharacterKeys_GiveTheCharactersCurrentNames()
    {
        // Character keys use the asset name given as fileName and resolve to the character's Name.
        Character mc = MakeCharacter("mc", "Sam");
        Character girl = MakeCharacter("girl", "Alice");
        Character mistress = MakeCharacter("mistress", "Ms Reed");
        BuildGame(new List<Character> { mc, girl, mistress });

        Assert.Equal("Sam greets Alice, then Ms Reed greets Alice.",
            TextReplacer.Replace("[mc] greets [girl], then [mistress] greets [girl]."));

        // The rename shows up on the next Replace, and switching language does not change
        // character names.
        girl.Name = "Bea";
        TextReplacer.SetLanguage(Languages.Spanish);
        Assert.Equal("Bea", TextReplacer.Replace("[girl]"));
        Assert.Empty(Engine.Exceptions);
    }
    #endregion

    #region LeanAudioStream
    [Fact]
    public void AudioStream_ReadsOnFromItsPosition_AndFromAPositionSet()
    {
        // Samples are read in order from the current position: two reads of two give indices 0-1,
        // then 2-3.
        LeanAudioStream stream = new LeanAudioStream(new[] { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f });
        float[] two = new float[2];

        stream.OnAudioRead(two);
        Assert.Equal(new[] { 0f, 0.1f }, two);
        stream.OnAudioRead(two);
        Assert.Equal(new[] { 0.2f, 0.3f }, two);

        float[] three = new float[3];
        // Setting position 1 restarts reads at index 1, and the following reads go on from where
        // that read stopped, reaching the last two samples.
        stream.OnAudioSetPosition(1);
        stream.OnAudioRead(three);
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f }, three);
        stream.OnAudioRead(two);
        Assert.Equal(new[] { 0.4f, 0.5f }, two);
    }
    #endregion

    #region Save lines
    [Fact]
    public void SaveLines_OfGameDataCharactersAndStoryArcs_LoadBackIntoTheLiveGame()
    {
        Character girl = MakeCharacter("girl", "Alice");
        StoryArc arc = MakeArc("Daily", "First", "Later");
        arc.Stories[1].LocationTrigger = Location.Office;
        BuildGame(new List<Character> { girl }, new List<StoryArc> { arc });

        // A new game plays "First" at once on the map: it has no scenes.
        GameManager.StartNewGame(false);
        GameData data = GameManager.GameData;
        // 0.5 stays at level 0; 1.25 gives Charm level 1 with 0.25 left. Money ends at 100 - 30 =
        // 70.
        data.AddExperience(SkillType.Discipline, 0.5f);
        data.AddExperience(SkillType.Charm, 1.25f);
        data.ModifyStress(0.3f);
        data.ModifyMoney(-30);
        // Enabling the Blouse takes the top slot from the Shirt; buying it is marked separately.
        girl.Outfit.Enable(girl.Outfit.Clothing.Find(c => c.Name == "Blouse"));
        girl.Outfit.Clothing.Find(c => c.Name == "Blouse").IsBought = true;
        // Moving the clock on saves.
        GameManager.AdvanceTime();
        // A second GameManager, as a reloaded title scene holds, leaves the game's data alone.
        Build<GameManager>("GameManager", ("characters", new List<Character>()), ("scenes", new List<Scene>()));

        // One line each for the game data, the single character and the single arc, so three
        // lines.
        string[] lines = File.ReadAllText(SaveFile).Split('\n');
        Assert.Equal(3, lines.Length);
        // Each line starts with the assembly-qualified type name and a "|" separator.
        Assert.StartsWith(typeof(GameData).AssemblyQualifiedName + "|", lines[0]);
        // The saved game data includes none of the On...Changed events.
        Assert.DoesNotContain("Changed", lines[0]);

        // The live objects are wiped so that Load has to restore every value checked below.
        data.NewGame();
        girl.Name = "Nobody";
        girl.Outfit.Reset();
        arc.Reset();
        List<int> money = new List<int>();
        data.OnMoneyChanged += m => money.Add(m);

        GameManager.Instance.Load();

        // Load writes into the existing GameData instance, and OnMoneyChanged fires once with the
        // saved 70.
        Assert.Same(data, GameManager.GameData);
        Assert.Equal(new[] { 70 }, money);
        Assert.Equal(0.3f, data.Stress, 4);
        Assert.Equal(0, data.GetSkillByType(SkillType.Discipline).Level);
        Assert.Equal(0.5f, data.GetSkillByType(SkillType.Discipline).Experience, 4);
        Assert.Equal(1, data.GetSkillByType(SkillType.Charm).Level);
        Assert.Equal(0.25f, data.GetSkillByType(SkillType.Charm).Experience, 4);
        // The clock advanced once from Morning, so the date is Monday August 1, Afternoon.
        AssertDate(data.DateData, TimeOfDay.Afternoon, WeekDays.Monday, Month.August, 1);

        Assert.Equal("Alice", girl.Name);
        Assert.Equal(new[] { "Blouse", "Skirt" }, girl.Outfit.Clothing.Where(c => c.IsEnabled).Select(c => c.Name));
        // Default clothes count as bought, so Shirt and Skirt sit beside the bought Blouse.
        Assert.Equal(new[] { "Shirt", "Blouse", "Skirt" }, girl.Outfit.Clothing.Where(c => c.IsBought).Select(c => c.Name));

        Assert.True(arc.Stories[0].Completed);
        // DateCompleted uses the full month name with no weekday or ordinal, unlike
        // DateData.ToString.
        Assert.Equal("Morning August 1", arc.Stories[0].DateCompleted);
        Assert.False(arc.Stories[1].Completed);
        Assert.Equal(GameState.Map, GameManager.GameState);

        // A save from before the skirt was sold has no entry for it: the skirt keeps its state,
        // and the rest loads.
        File.WriteAllText(SaveFile, File.ReadAllText(SaveFile).Replace("\"Skirt\"", "\"Old Skirt\""));
        girl.Outfit.Reset();
        arc.Reset();
        GameManager.Instance.Load();
        // After Reset the Skirt is worn by default and stays so; the Blouse still loads from the
        // file.
        Assert.Equal(new[] { "Blouse", "Skirt" }, girl.Outfit.Clothing.Where(c => c.IsEnabled).Select(c => c.Name));
        Assert.True(arc.Stories[0].Completed);
        Assert.Empty(Engine.Exceptions);
    }
    #endregion

    #region Building
    private static void AssertDate(DateData date, TimeOfDay time, WeekDays weekDay, Month month, int day)
    {
        // Comparing one tuple reports all four parts together when a date is wrong.
        Assert.Equal((time, weekDay, month, day), (date.TimeOfDay, date.WeekDay, date.Month, date.Day));
    }

    /// <summary>
    /// A root built inactive, its component's serialized fields filled, then activated, as the
    /// game's start does.
    /// </summary>
    private static T Build<T>(string name, params (string field, object value)[] serialized) where T : MonoBehaviour
    {
        // Unity defers Awake for a component on an inactive object until activation, so serialized
        // fields are set before the component's startup code runs.
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();

        foreach ((string field, object value) in serialized)
        {
            Engine.SetSerialized(component, field, value);
        }

        gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// The notices and their prefab (a CanvasGroup with a child text) under an inactive root.
    /// </summary>
    private void BuildNotices()
    {
        // The inactive parent keeps the prefab from waking while it is only a template.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject prefab = new GameObject("Notice");
        prefab.transform.SetParent(prefabs.transform);
        prefab.AddComponent<CanvasGroup>();
        GameObject text = new GameObject("Text");
        text.transform.SetParent(prefab.transform);
        // The text is the prefab's first child, which is where NoticeTexts looks in each notice.
        text.AddComponent<TextMeshProUGUI>();

        notices = Build<VerticalNoticeComponent>("Notices", ("Prefab", prefab));
    }

    private List<string> NoticeTexts()
    {
        Transform parent = notices.transform;
        // Each notice child is read in creation order, so the list follows the order of the
        // changes that made them.
        return Enumerable.Range(0, parent.childCount)
            .Select(i => parent.GetChild(i).GetChild(0).GetComponent<TextMeshProUGUI>().text)
            .ToList();
    }

    private void BuildGame(List<Character> characters = null, List<StoryArc> storyArcs = null)
    {
        // Notices come first so GameManager and StoryManager can find them when they wake.
        BuildNotices();
        Build<GameManager>("GameManager",
            ("characters", characters ?? new List<Character>()),
            ("scenes", new List<Scene>()));
        Build<StoryManager>("StoryManager", ("storyArcs", storyArcs ?? new List<StoryArc>()));
        // NewGame resets the data, giving facts money 100, stress 0 and a Morning clock to start
        // from.
        GameManager.GameData.NewGame();
    }

    /// <summary>
    /// OptionsMenuManager with the Options panel's controls, which its Awake loads into.
    /// </summary>
    private static void BuildOptions()
    {
        GameObject root = new GameObject("OptionsMenuManager");
        root.SetActive(false);
        // Each control is parented under the inactive root, so none wakes before the manager is
        // wired.
        T Control<T>(string name) where T : Component
        {
            GameObject control = new GameObject(name);
            control.transform.SetParent(root.transform);
            return control.AddComponent<T>();
        }

        OptionsMenuManager options = root.AddComponent<OptionsMenuManager>();
        options.MasterSlider = Control<Slider>("Master");
        options.MusicSlider = Control<Slider>("Music");
        options.SFXSlider = Control<Slider>("SFX");
        options.SpeedDropdown = Control<TMP_Dropdown>("Text Speed");
        // Options are filled from enum names so a dropdown index matches the enum value, as
        // Language = (int)Languages.X expects.
        options.SpeedDropdown.options.AddRange(Enum.GetNames(typeof(TextSpeed)).Select(n => new TMP_Dropdown.OptionData(n)));
        options.LanguageDropdown = Control<TMP_Dropdown>("Language");
        options.LanguageDropdown.options.AddRange(Enum.GetNames(typeof(Languages)).Select(n => new TMP_Dropdown.OptionData(n)));
        options.ResolutionDropdown = Control<TMP_Dropdown>("Resolution");
        options.FullscreenToggle = Control<Toggle>("Fullscreen");
        // Activating last lets Awake load into controls that are already assigned.
        root.SetActive(true);
    }

    private static StoryArc MakeArc(string name, params string[] stories)
    {
        StoryArc arc = ScriptableObject.CreateInstance<StoryArc>();
        arc.name = name;
        arc.Stories = new List<Story>();

        foreach (string story in stories)
        {
            // AddStory appends a story, and the new last entry is the one named.
            arc.AddStory();
            arc.Stories[arc.Stories.Count - 1].Name = story;
        }

        return arc;
    }

    /// <summary>
    /// A character with a hairstyle, an outfit (two tops, one worn by default and one for sale,
    /// and a worn skirt) and an underwear.
    /// </summary>
    private static Character MakeCharacter(string fileName, string name)
    {
        Outfit outfit = ScriptableObject.CreateInstance<Outfit>();
        outfit.name = fileName + " outfit";
        // Shirt and Skirt are defaults; the Blouse is a second top with a price, so wearing it
        // means replacing the Shirt.
        outfit.Clothing.Add(new Clothing { Name = "Shirt", ClothingSlot = ClothingSlot.Top, IsDefault = true });
        outfit.Clothing.Add(new Clothing { Name = "Blouse", ClothingSlot = ClothingSlot.Top, CostToBuy = 40 });
        outfit.Clothing.Add(new Clothing { Name = "Skirt", ClothingSlot = ClothingSlot.Bottom, IsDefault = true });

        Outfit underwear = ScriptableObject.CreateInstance<Outfit>();
        underwear.name = fileName + " underwear";
        underwear.Clothing.Add(new Clothing { Name = "Bra", ClothingSlot = ClothingSlot.Top, IsDefault = true });

        Hairstyle hairstyle = ScriptableObject.CreateInstance<Hairstyle>();
        hairstyle.name = fileName + " hair";

        Character character = ScriptableObject.CreateInstance<Character>();
        character.name = fileName;
        character.Name = name;
        character.Hairstyle = hairstyle;
        character.Outfits = new List<Outfit> { outfit };
        character.Underwears = new List<Outfit> { underwear };
        character.Outfit = outfit;
        character.Underwear = underwear;
        // Reset applies the defaults, so the character starts wearing Shirt and Skirt.
        character.Reset();
        return character;
    }
    #endregion
}
