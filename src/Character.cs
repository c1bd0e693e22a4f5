/*
 * A character asset that builds a scene object from its prefab and holds its outfit, underwear,
 * hairstyle and expression choices. GetInstance copies the prefab, dresses it, creates the
 * Expression and Hairstyle child objects, adds face parts into Expression, adds the hairstyle and
 * then attaches controller, idle and blink scripts. The face parts depend on the Expression child
 * that DefineLayers makes first. The Expression field is shared state: each build writes it, and
 * AttachScripts reads CanBlink from it. The save methods turn outfit state into a type-tagged JSON
 * string and copy it back.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Character", menuName = "Trainer/Create New Character")]
public class Character : ScriptableObject
{
    public float Height = 850;
    public float Width = 250;

    public string Name;
    public GameObject Prefab;
    public Hairstyle Hairstyle;
    public Outfit Outfit;
    public Outfit Underwear;
    public GameObject BlinkSprite;

    /// <summary>
    /// Not serialized, so the camera and texture exist only after SetTexture has run in the current
    /// session.
    /// </summary>
    [NonSerialized]
    public Camera Camera;
    [NonSerialized]
    public RenderTexture DialogTexture;

    public List<Outfit> Outfits;
    public List<Outfit> Underwears;
    public List<ExpressionPreset> Expressions;
    [HideInInspector]
    public Expression Expression;

    public void SetTexture(GameObject instance)
    {
        // Frees the camera component and texture left by a previous call before new ones are made.
        CleanUp();

        DialogTexture = new RenderTexture(240, 240, 32);
        DialogTexture.Create();

        GameObject go = new GameObject("Head Cam");
        Camera = go.AddComponent<Camera>();
        go.transform.SetParent(instance.transform.Find("HeadCamera"));

        // The camera sits 60 units behind and 10 above the HeadCamera anchor; orthographic size
        // 0.75 shows 1.5 units of height.
        Camera.transform.localPosition = new Vector3(0, 10, -60);

        Camera.orthographic = true;
        Camera.orthographicSize = 0.75f;
        Camera.targetTexture = DialogTexture;
    }

    private void CleanUp()
    {
        // Destroy cannot be used outside play mode, so in the editor the objects are removed with
        // DestroyImmediate.
        if (!Application.isPlaying)
        {
            DestroyImmediate(Camera);
            DestroyImmediate(DialogTexture);
        }
        else
        {
            Destroy(DialogTexture);
            Destroy(Camera);
        }
    }

    public GameObject GetInstance(CharacterSceneData csd = null, bool idle = true, ExpressionPreset expression = null)
    {
        GameObject instance = Instantiate<GameObject>(Prefab);

        SetClothing(instance, csd);
        DefineLayers(instance);

        // A given preset overrides the scene data's expression and is stored in Expression before
        // it is set.
        if (expression != null)
        {
            Expression = expression.Expression;
            SetExpression(instance);
        }
        else
        {
            SetExpression(instance, csd);
        }

        SetHairstyle(instance);
        AttachScripts(instance, idle);

        return instance;
    }

    public void SetClothing(GameObject instance, CharacterSceneData csd = null)
    {
        // With no scene data, the character's own outfit and underwear are used.
        if (csd == null)
        {
            ResetOutfit(instance, Outfit, "Outfit");
            ResetOutfit(instance, Underwear, "Underwear");
        }
        else
        {
            // A temporary outfit is used only if it wraps a real Outfit; otherwise the character's
            // own outfit is used.
            if (csd.TempOutfit == null || csd.TempOutfit.Outfit == null)
            {
                ResetOutfit(instance, Outfit, "Outfit");
            }
            else
            {
                ResetOutfit(instance, csd.TempOutfit, "Outfit");
            }

            if (csd.TempUnderwear == null || csd.TempUnderwear.Outfit == null)
            {
                ResetOutfit(instance, Underwear, "Underwear");
            }
            else
            {
                ResetOutfit(instance, csd.TempUnderwear, "Underwear");
            }
        }
    }

    public void SetExpression(GameObject instance)
    {
        Expression.Set(instance);
    }

    void AttachScripts(GameObject instance, bool idle = true)
    {
        instance.AddComponent<CharController>().Character = this;

        if (idle)
        {
            instance.AddComponent<CharacterIdleScript>();

            // Blinking reads the Expression chosen during GetInstance; with idle false, neither
            // breathing nor blinking is added.
            if (Expression.CanBlink)
            {
                Expression.SetBlinking(this, instance.AddComponent<BlinkingScript>());
            }
        }
    }

    void DefineLayers(GameObject instance)
    {
        GameObject baseObject = instance.transform.Find("Base").gameObject;
        GameObject expression = new GameObject("Expression");
        GameObject hairstyle = new GameObject("Hairstyle");

        expression.transform.SetParent(instance.transform);
        hairstyle.transform.SetParent(instance.transform);

        foreach (SpriteRenderer r in baseObject.GetComponentsInChildren<SpriteRenderer>())
        {
            r.sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Base).name;
        }

        foreach (SpriteRenderer r in expression.GetComponentsInChildren<SpriteRenderer>())
        {
            r.sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;
        }

        foreach (SpriteRenderer r in hairstyle.GetComponentsInChildren<SpriteRenderer>())
        {
            r.sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Hairstyle).name;
        }
    }

    /// <summary>
    /// IOutfit lets both Outfit and TempOutfit supply the built clothing object.
    /// </summary>
    void ResetOutfit(GameObject instance, IOutfit outfit, string container)
    {
        if (outfit == null)
        {
            return;
        }

        GameObject outfitInstance = outfit.GetEnabledOutfit();
        GameObject outfitObject;
        // The container is looked up by name and created under the instance if the prefab lacks
        // it.
        Transform outfitContainer = instance.transform.Find(container);

        if (outfitContainer == null)
        {
            outfitObject = new GameObject(container);
            outfitObject.transform.SetParent(instance.transform);
        }
        else
        {
            outfitObject = outfitContainer.gameObject;
        }

        // Only the first child is replaced, so a container filled only through here holds at most
        // one outfit.
        if (outfitObject.transform.childCount > 0)
        {
            Transform child = outfitObject.transform.GetChild(0);
            child.gameObject.SetActive(false); //Needed to be removed from the character immediately.
            Destroy(child.gameObject);
        }

        outfitInstance.transform.SetParent(outfitObject.transform);
        // Resetting scale and position lines the outfit up with the container origin, whatever
        // transform its root was built with.
        outfitInstance.transform.localScale = Vector3.one;
        outfitInstance.transform.localPosition = Vector3.zero;
    }

    void SetExpression(GameObject instance, CharacterSceneData csd)
    {
        if (csd != null)
        {
            // Custom uses the scene's own expression; any other value is used as an index into
            // Expressions. For example, value 3 with only two presets falls back to preset 0 and
            // logs a warning.
            if (csd.Expression == ExpressionPresets.Custom)
            {
                Expression = csd.CustomExpression;
            }
            else
            {
                if (Expressions.Count > (int)csd.Expression)
                {
                    Expression = Expressions[(int)csd.Expression].Expression;
                }
                else
                {
                    Expression = Expressions[0].Expression;
                    Debug.LogWarning($"Expression: {Enum.GetName(typeof(ExpressionPresets), csd.Expression)} Doesn't exist for Character: {csd.Character.name}\n In Scene: {SceneManager.CurrentScene.name} Stage: {SceneManager.CurrentScene.CurrentStage.StageId}");
                }
            }
        }
        else
        {
            // Without scene data the first preset is used, so Expressions needs at least one
            // entry.
            Expression = Expressions[0].Expression;
        }

        Expression.Set(instance);
    }

    private void SetHairstyle(GameObject instance)
    {
        if (Hairstyle != null)
        {
            Hairstyle.Set(instance);
        }
    }

    public void Reset()
    {
        // Each part has its own try, so a missing underwear default does not stop the outfit
        // reset; an empty list throws on index 0 and only logs a warning.
        try
        {
            this.Outfit = Outfits[0];
            this.Outfit.Reset();
        }
        catch
        {
            Debug.LogWarning($"{this.Name} needs a default outfit.");
        }

        try
        {
            Underwear = Underwears[0];
            Underwear.Reset();
        }
        catch
        {
            Debug.LogWarning($"{this.Name} needs a default underwear.");
        }
    }

    /// <summary>
    /// Saves the asset file name, display name, hairstyle name and the current Outfit's clothing
    /// states.
    /// </summary>
    public string GetCharacterData()
    {
        CharacterData data = new CharacterData();

        data.FileName = this.name;
        data.CharacterName = Name;
        data.Hairstyle = Hairstyle == null ? null : Hairstyle.name;
        data.OutfitData = Outfit.GetOutfitData();

        // The assembly-qualified type name before the bar is the form that Type.GetType accepts.
        return $"{typeof(CharacterData).AssemblyQualifiedName}|{JsonUtility.ToJson(data)}";
    }

    public void SetCharacterData(CharacterData data)
    {
        Name = data.CharacterName;

        // Only clothing found in the save is matched by name; one missing from the save keeps its
        // current state.
        foreach (Clothing clothing in Outfit.Clothing)
        {
            // Saved entries are matched by clothing name, and the first match wins.
            ClothingData clothingData = data.OutfitData.ClothingData.Find(cd => cd.Name == clothing.Name);
            if (clothingData == null)
            {
                continue;
            }

            clothing.IsEnabled = clothingData.IsEnabled;
            clothing.IsBought = clothingData.IsBought;
        }
    }
}
