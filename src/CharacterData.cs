/*
 * Serializable save record for one character. Load finds the loaded character asset whose asset
 * name equals FileName and copies the saved name and clothing flags into it.
 */
using System;

[Serializable]
public class CharacterData : ILoadable
{
    public string FileName;
    public string CharacterName;
    public string Hairstyle;
    public OutfitData OutfitData;

    public void Load()
    {
        Character character = GameManager.Characters.Find(c => c.name == this.FileName);
        character.SetCharacterData(this);
    }
}
