/*
 * Builds wardrobe panels that show a character's bought clothing, with six grid rows for the
 * outfit and six for the underwear. A ClothingComponent on each copy makes a click toggle the
 * item. SetCharacter or OnEnable build the grids through Initialize, and OnDisable destroys them
 * and clears isLoaded. When either outfit raises ClothingChanged, OnClothingChanged refreshes
 * every item's outline and reapplies the clothing to the character object. Start reads
 * currentCharacter, so SetCharacter must have run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DressingRoomManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static SetCharacter reaches the manager through it.
    /// </summary>
    private static DressingRoomManager instance;

    public GameObject CharacterContainer;
    public GameObject GridPrefab;
    public GameObject Organizer;

    public float ItemWidth = 150f;

    [Range(0.5f, 1f)]

    public float ItemScale = 0.9f;

    public Color BackgroundColor = new Color(0.4f, 0.4f, 0.4f, 0.8f);
    public Color ItemBackgroundColor = new Color(0.4f, 0.4f, 0.4f, 0.8f);

    private Character currentCharacter;

    /// <summary>
    /// True while grids built by Initialize are live.
    /// </summary>
    private bool isLoaded;

    private GameObject outfitPanel;
    private GameObject underwearPanel;

    /// <summary>
    /// Six grids per panel, indexed by slot. OnClothingChanged walks them to reach every item.
    /// </summary>
    private List<GameObject> outfitGrids;
    private List<GameObject> underwearGrids;

    private void Awake()
    {
        // transform.Find returns null for a missing path, and reading gameObject from null throws.
        outfitPanel = transform.Find("Menu/Organizer/Panels/Outfits").gameObject;
        underwearPanel = transform.Find("Menu/Organizer/Panels/Underwear").gameObject;

        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public void HideLayer(bool hide)
    {
        // The layer is found as a direct child of the first container child, named exactly as the
        // enum member Outfit.
        string name = Enum.GetName(typeof(ClothingLayer), ClothingLayer.Outfit);
        Transform t = CharacterContainer.transform.GetChild(0).Find(name);

        if (t == null)
        {
            return;
        }

        // The layer is active when it is not hidden.
        t.gameObject.SetActive(!hide);
    }

    /// <summary>
    /// Sets the characters and initializes grid panel unless its grids are live
    /// </summary>
    public static void SetCharacter(Character character)
    {
        // Another character's grids are destroyed, so that they are built again for this one.
        if (instance.currentCharacter != character)
        {
            instance.OnDisable();
        }

        instance.currentCharacter = character;
        // Grids are built unless live ones exist, which OnEnable may have built already.
        if (!instance.isLoaded)
        {
            instance.Initialize();
        }
    }

    private void Initialize()
    {
        outfitGrids = SetGrids(outfitPanel, currentCharacter.Outfit);
        underwearGrids = SetGrids(underwearPanel, currentCharacter.Underwear);
        isLoaded = true;
    }

    private void OnClothingChanged()
    {
        // Every item in both panels is refreshed, not only the one that changed.
        outfitGrids.ForEach(og => og.GetComponentsInChildren<ClothingComponent>().ToList().ForEach(cd => cd.UpdateSprite()));
        underwearGrids.ForEach(og => og.GetComponentsInChildren<ClothingComponent>().ToList().ForEach(cd => cd.UpdateSprite()));
        // The clothing is then applied to the first child of CharacterContainer.
        currentCharacter.SetClothing(CharacterContainer.transform.GetChild(0).gameObject);
    }

    private void OnDisable()
    {
        // Destroy is deferred to the end of the frame, so the old grids stay until then.
        outfitGrids?.ForEach(grid => Destroy(grid));
        underwearGrids?.ForEach(grid => Destroy(grid));
        isLoaded = false;
    }

    private void OnEnable()
    {
        if (currentCharacter == null)
        {
            return;
        }

        if (isLoaded)
        {
            return;
        }

        // Rebuilds the grids when the object turns active again after OnDisable destroyed them.
        Initialize();
    }

    private List<GameObject> SetGrids(GameObject panel, Outfit outfit)
    {
        List<GameObject> gridList = new List<GameObject>();

        // One row per slot, so slot values must run from 0 to 5 to index gridList.
        for (int i = 0; i < 6; i++)
        {
            GameObject gridObject = Instantiate(GridPrefab);
            gridObject.GetComponent<Image>().color = BackgroundColor;
            gridList.Add(gridObject);
            gridObject.transform.SetParent(panel.transform);
            // The offset of one keeps the panel's first child ahead of the grids.
            gridObject.transform.SetSiblingIndex(i + 1);
            gridObject.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        foreach (Clothing clothing in outfit.Clothing)
        {
            // The wardrobe lists only bought items.
            if (!clothing.IsBought)
            {
                continue;
            }

            GameObject containerObject = new GameObject("Container");
            Image containerImage = containerObject.AddComponent<Image>();
            containerImage.sprite = Resources.Load<Sprite>("Shaded");
            containerImage.type = Image.Type.Sliced;
            containerImage.pixelsPerUnitMultiplier = 2f;
            containerImage.color = ItemBackgroundColor;

            LayoutElement layoutElement = containerObject.AddComponent<LayoutElement>();
            layoutElement.preferredWidth = ItemWidth;

            // A slot value of 3, for example, places the item in the fourth row.
            containerObject.transform.SetParent(gridList[(int)clothing.ClothingSlot].transform);
            containerObject.transform.localScale = new Vector3(ItemScale, ItemScale, 1f);

            GameObject clothingObject = clothing.GetObjectCopy();

            // The collider lets pointer events reach the sprite copy.
            clothingObject.AddComponent<BoxCollider2D>();

            ClothingComponent clothingBox = clothingObject.AddComponent<ClothingComponent>();
            clothingBox.Initalize(outfit, clothing);
            // Marks a worn item at once, before any change event arrives.
            clothingBox.UpdateSprite();

            clothingObject.AddComponent<SoundDriverComponent>();

            clothingObject.transform.SetParent(containerObject.transform);
            clothingObject.transform.localScale = Vector3.one;
            clothingObject.transform.localPosition = Vector3.one;

            // Added after the copy is parented, since its OnEnable looks for the child
            // SpriteRenderer right away.
            containerObject.AddComponent<ClothingContainerResizeComponent>();

        }

        return gridList;
    }

    private void Start()
    {
        // The handlers attach to the character current at Start, and a later SetCharacter does not
        // move them.
        currentCharacter.Outfit.ClothingChanged += OnClothingChanged;
        currentCharacter.Underwear.ClothingChanged += OnClothingChanged;
    }

    private void OnDestroy()
    {
        currentCharacter.Outfit.ClothingChanged -= OnClothingChanged;
        currentCharacter.Underwear.ClothingChanged -= OnClothingChanged;
    }
}
