using System;

/// <summary>
/// The states the game moves through; MenuManager shows a view for each.
/// </summary>
public enum GameState
{
    None,
    Main,
    Map,
    Office,
    MistressOffice,
    DressingRoom,
    BlackMarket,
    Dialog,
    HistoryLog
}

/// <summary>
/// The menus MenuManager files its views under.
/// </summary>
public enum Menus
{
    Main,
    Map,
    Office,
    Headmistress,
    DressingRoom,
    BlackMarket,
    HistoryLog
}

/// <summary>
/// Where a story can be triggered.
/// </summary>
public enum Location
{
    None,
    Map,
    Office,
    MistressOffice,
    DressingRoom
}

/// <summary>
/// The times of a day, in order; DateData steps through them.
/// </summary>
public enum TimeOfDay
{
    None,
    Morning,
    Afternoon,
    Evening,
    Night
}

/// <summary>
/// Days of the week, Sunday to Saturday in order.
/// </summary>
public enum WeekDays
{
    None,
    Sunday,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday
}

/// <summary>
/// Short names of WeekDays, value for value; their lower case is a text key.
/// </summary>
public enum WeekDaysAbv
{
    None,
    Sun,
    Mon,
    Tue,
    Wed,
    Thu,
    Fri,
    Sat
}

/// <summary>
/// Months by their calendar number.
/// </summary>
public enum Month
{
    January = 1,
    February,
    March,
    April,
    May,
    June,
    July,
    August,
    September,
    October,
    November,
    December
}

/// <summary>
/// Short names of Month, value for value; their lower case is a text key.
/// </summary>
public enum MonthAbv
{
    Jan = 1,
    Feb,
    Mar,
    Apr,
    May,
    Jun,
    Jul,
    Aug,
    Sep,
    Oct,
    Nov,
    Dec
}

/// <summary>
/// The player's skills; their lower case names are text keys.
/// </summary>
public enum SkillType
{
    Discipline,
    Charm
}

/// <summary>
/// Kinds of scene, picked by GameManager for training.
/// </summary>
public enum SceneTypes
{
    None,
    HypnoStart,
    Discipline,
    Charm
}

/// <summary>
/// Indexes a character's Expressions list; Custom uses the scene's own expression.
/// </summary>
public enum ExpressionPresets
{
    Neutral,
    Happy,
    Angry,
    Furious,
    Custom
}

/// <summary>
/// Where a clothing item is worn; the dressing room has one grid a slot.
/// </summary>
public enum ClothingSlot
{
    Any,
    Head,
    Top,
    Bottom,
    Legs,
    Feet
}

/// <summary>
/// The containers a character's clothing is put in.
/// </summary>
public enum ClothingLayer
{
    Outfit,
    Underwear
}

/// <summary>
/// The sorting layers: each value is the layer's value and each name its name.
/// </summary>
public enum SpriteLayers
{
    Default,
    Background,
    Foreground,
    Base,
    Expression,
    Hairstyle,
    Underwear,
    Clothing
}

/// <summary>
/// The screen effects EffectBuilder makes.
/// </summary>
public enum Effects
{
    None,
    Flashbang,
    Blackout,
    Shake,
    Fade,
    Sound
}

/// <summary>
/// Languages of the localisation file, named after its columns.
/// </summary>
public enum Languages
{
    English,
    Spanish
}

/// <summary>
/// Typing speeds, indexing OptionsMenuManager's seconds a character.
/// </summary>
public enum TextSpeed
{
    Slow,
    Normal,
    Fast,
    Instant
}

/// <summary>
/// When AdvanceTime moves the clock: for played stories, skipped ones, or both.
/// </summary>
[Flags]
public enum DoOnComplete
{
    None = 0,
    Complete = 1,
    Skip = 2
}

/// <summary>
/// The localisation files, each a TextAsset of that name.
/// </summary>
public enum FileType
{
    Replace
}
