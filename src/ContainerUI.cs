/*
 * Holds scene references for a container panel made of category buttons along the top, a money
 * readout, a scrolling list of categories, an item panel with buy, seat and dress buttons, and a
 * stats panel of sliders. CategoryContainer is one entry in the category list, and it wires its
 * button to a click handler only when it is given a non-negative id. On Awake, ContainerUI
 * replaces its container list with a new empty one and, if no clothes button label is assigned,
 * finds one under the dress button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CategoryContainer : MonoBehaviour
{

    public Button CategoryButton;
    public GameObject LockObject;
    public Text CategoryNameText;
    public RectTransform selfRect;

    /// <summary>
    /// A value of -1 means no category is assigned, and SetCategoryNumber attaches a click handler
    /// only for ids of 0 or above.
    /// </summary>
    private int categoryID = -1;


    public void SetCategoryNumber(int catID)
    {
        categoryID = catID;

        // Listeners are cleared first so repeated calls do not stack handlers. Calling with 3 and
        // then 5 leaves a single listener, and calling with -1 leaves the button with none.
        CategoryButton.onClick.RemoveAllListeners();

        if (categoryID >= 0 )
        {
            CategoryButton.onClick.AddListener(ButtonClick);
        }
    }

    private void ButtonClick()
    {
        
    }
}

public class ContainerUI : IPanelElementUI
{
    [Header("Top line")]
    public GameObject TopButtonsPanel;
    public Button WeaponsButton;
    public Button CarsButton;
    public Button ClothesButton;

    public SelectElementByClick[] ButtonForegrounds;


    // На внутренних панелях
    // Укажи все объекты со скрипта SelectElementByClick которые будут кнопками фона переключения подкатегорий

    [Header("Top buttons")]
    public GameObject ReloadButton;
    public GameObject BackButton;




    [Header("Money panel")]
    public GameObject MoneyPanel;
    public Text MoneyText;
    public Image ValutIconImage;

    [Header("Scrollrect panel")]
    public GameObject CategoriesPanel;
    public ScrollRect CategoriesScrollRect;
    public RectTransform CategoriesContentRect;

    public Text[] CategoriesNameStrings;

    public Button[] CategoriesButtons;
    public Image[] CategoriesLockImages;

    public GameObject PrevCategoryButton;
    public GameObject NextCategoryButton;

    [Header("Generate scrollrect prefab")]
    public GameObject CategoryPrefabButton;
    /// <summary>
    /// Awake replaces this list with a new empty one, so any entries assigned in the Inspector are
    /// discarded at startup.
    /// </summary>
    public List<CategoryContainer> CategoriesContainers;

    [Header("Item panel")]
    public GameObject ItemPanel;
    public Button PrevItemButton;
    public Button NextItemButton;

    public Text ItemsNumbersText;

    public Text ItemNameText;
    public Image LockItemImage;

    public GameObject AddsInfoContainer;
    public Text AddsInfoText;
    public Image AddsInfoImage;

    public Text CurrentSlotText;

    public Button SeatToCarButton;

    public Button DressClothesButton;
    public Text ClothesButtonText;

    [Header("Buy item button")]
    public Button BuyButton;
    public Text PriceItemText;
    public Image CoinsIcon; // внутренний скрытый
    public Image ValutIcon; // внешний

    [Header("Stats panel")]
    public GameObject StatsPanel;
    public Text[] StatsHeaders;
    public Slider[] StatsSliders;

    [Header("Test: Sprites")]
    public Sprite[] IconsForButton;

    private void Awake()
    {
        CategoriesContainers = new List<CategoryContainer>();

        // When no label was assigned, the first Text found under DressClothesButton is used, so
        // DressClothesButton must be set before this runs.
        if ( !ClothesButtonText )
        {
            ClothesButtonText = DressClothesButton.GetComponentInChildren<Text>();
        }
    }
}
