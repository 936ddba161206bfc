/*
 * Base for a shop screen over categories of models. Awake initializes the categories and, when a
 * UI is assigned, wires its buttons; Start then runs the subclass Init and refreshes on every
 * money change. The selection is a pair of list positions, a category index and an item index,
 * both starting at 0. SelectItem, SelectCategory and NextItem move it, and Refresh redraws the
 * open screen from it. ControllerEnterToBuilding opens the shop through EnterShop and ExitShop
 * closes it.
 */
using System;
using System.Collections.Generic;
using House;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop: its categories of models, the selected model and the shop screen (ContainerUI).
/// Categories fill themselves in Awake; Init, run in Start, sets the shop's texts and registers it
/// with ControllerEnterToBuilding, which opens it through EnterShop. The open screen follows the
/// player's money.
/// </summary>
public abstract class ControllerShop<TCategory, TModel> : MonoBehaviour, IStore
    where TCategory : TemplateCategory<TModel>
    where TModel : class, IShopModel
{
    [SerializeField] protected List<TCategory> Categories = new List<TCategory>();
    [SerializeField] protected ContainerUI UI;

    public string WelcomeMessage;
    protected string[] statusMessage;

    public event Action<int> Enter;

    /// <summary>
    /// Positions in Categories and its Models list, not IDs.
    /// </summary>
    int currentCategory;
    int currentItem;
    readonly ForegroundController foregrounds = new ForegroundController();

    public ShopType Type { get; protected set; }

    protected abstract void Init();

    void Awake()
    {
        // Categories are initialized before any subclass Init in Start.
        for (int i = 0; i < Categories.Count; i++)
            Categories[i].Init();
        if (UI)
            BindUI();
    }

    void Start()
    {
        Init();
        // Keeps prices and the buy button in step with the player's money while the screen is
        // open.
        PlayerController.I.ControlCurrency.ChangeMoney += money => Refresh();
    }

    public List<TCategory> GetCategoriesList()
    {
        return Categories;
    }

    public void SetCategoryAvailable(int index, int value)
    {
        TCategory category = Categories[index];
        category.Available = value;
        // Available goes on the category and on each of its models; 0 shows the category's lock
        // image.
        for (int i = 0; i < category.Models.Count; i++)
            category.Models[i].GetModel.Available = value;
        Refresh();
    }

    public string StatusMessage(StatusModelShop status)
    {
        // Indexed by the status enum's value, so statusMessage needs an entry for each status.
        return statusMessage[(int)status];
    }

    public IShopModel GetShopModel(int category, int id, int add_ID)
    {
        int categoryIndex, itemIndex;
        // Looks a model up without changing the selection, unlike SelectItem.
        return Find(category, id, add_ID, out categoryIndex, out itemIndex) ? Categories[categoryIndex].Models[itemIndex] : null;
    }

    /// <summary>
    /// Selects the model of the category's ID, the model's ID and add_ID; null when there is none.
    /// </summary>
    public TModel SelectItem(int category, int id, int add_ID)
    {
        int categoryIndex, itemIndex;
        if (!Find(category, id, add_ID, out categoryIndex, out itemIndex))
            return null;
        currentCategory = categoryIndex;
        currentItem = itemIndex;
        Refresh();
        return Categories[categoryIndex].Models[itemIndex];
    }

    public TModel Selected
    {
        get
        {
            // Null when a position is out of range, such as an empty category.
            if (currentCategory >= Categories.Count || currentItem >= Categories[currentCategory].Models.Count)
                return null;
            return Categories[currentCategory].Models[currentItem];
        }
    }

    public void EnterShop(int id)
    {
        if (UI)
            UI.Active(true);
        // Highlights the button of the remembered category.
        foregrounds.SetElementByPosition(currentCategory);
        // Refresh is skipped while the screen is inactive, so it runs after activating.
        Refresh();
        if (Enter != null)
            Enter(id);
    }

    public void ExitShop()
    {
        if (UI)
            UI.Active(false);
    }

    /// <summary>
    /// Buys the selected model in its currency; false when it is not for sale or too dear.
    /// </summary>
    public bool BuySelected()
    {
        TModel model = Selected;
        // Refreshes even on failure, so the status shown stays current.
        bool bought = model != null && model.Buy(model.GetCurrency());
        Refresh();
        return bought;
    }

    public void SelectCategory(int index)
    {
        if (index < 0 || index >= Categories.Count)
            return;
        currentCategory = index;
        // Changing category always starts at its first model.
        currentItem = 0;
        Refresh();
    }

    public void NextItem(int step)
    {
        int count = Categories.Count > 0 ? Categories[currentCategory].Models.Count : 0;
        if (count == 0)
            return;
        // Wraps around: with 5 models, step -1 from 0 gives (0 - 1 + 5) % 5 = 4, and step 1 from 4
        // gives 0. This holds for steps no larger than the count.
        currentItem = (currentItem + step + count) % count;
        Refresh();
    }

    /// <summary>
    /// Puts the selected cloth on, or takes it off when worn.
    /// </summary>
    public void DressSelected()
    {
        ClothModel cloth = Selected as ClothModel;
        if (cloth != null)
        {
            HouseCloth houseCloth = new HouseCloth(cloth.Kind);
            // Toggles: a worn cloth is taken off, an unworn one put on.
            houseCloth.Select(!houseCloth.IsUsed());
        }
        Refresh();
    }

    bool Find(int category, int id, int add_ID, out int categoryIndex, out int itemIndex)
    {
        // Matches the category by its ID, then the model by both ID and AddID; the first match
        // wins.
        for (categoryIndex = 0; categoryIndex < Categories.Count; categoryIndex++)
        {
            if (Categories[categoryIndex].ID != category)
                continue;
            List<TModel> models = Categories[categoryIndex].Models;
            for (itemIndex = 0; itemIndex < models.Count; itemIndex++)
            {
                Model model = models[itemIndex].GetModel;
                if (model.ID == id && model.AddID == add_ID)
                    return true;
            }
        }
        // Both positions are -1 on a miss.
        categoryIndex = itemIndex = -1;
        return false;
    }

    void BindUI()
    {
        foregrounds.Init();
        for (int i = 0; i < UI.ButtonForegrounds.Length; i++)
            foregrounds.AddElement(UI.ButtonForegrounds[i]);
        if (UI.BuyButton)
            UI.BuyButton.onClick.AddListener(() => BuySelected());
        if (UI.NextItemButton)
            UI.NextItemButton.onClick.AddListener(() => NextItem(1));
        if (UI.PrevItemButton)
            UI.PrevItemButton.onClick.AddListener(() => NextItem(-1));
        if (UI.DressClothesButton)
            UI.DressClothesButton.onClick.AddListener(DressSelected);
        if (UI.BackButton)
        {
            Button back = UI.BackButton.GetComponent<Button>();
            if (back)
                back.onClick.AddListener(ExitShop);
        }
        for (int i = 0; i < UI.CategoriesButtons.Length; i++)
        {
            // A copy per iteration, so each button's lambda selects its own category instead of
            // the final loop value.
            int index = i;
            UI.CategoriesButtons[i].onClick.AddListener(() => SelectCategory(index));
        }
    }

    void Refresh()
    {
        // Skipped when the UI is missing or hidden, or when PlayerController.Can is false.
        if (!UI || !UI.gameObject.activeInHierarchy || !PlayerController.Can)
            return;
        for (int i = 0; i < UI.CategoriesNameStrings.Length && i < Categories.Count; i++)
            UI.CategoriesNameStrings[i].text = Categories[i].Name;
        for (int i = 0; i < UI.CategoriesLockImages.Length && i < Categories.Count; i++)
            UI.CategoriesLockImages[i].enabled = Categories[i].Available == 0;
        if (UI.MoneyText)
            UI.MoneyText.text = PlayerController.I.ControlCurrency.Money.ToString();
        TModel model = Selected;
        if (model == null)
            return;
        CurrencyType currency = model.GetCurrency();
        StatusModelShop status = model.GetStatus(currency);
        if (UI.ItemNameText)
            UI.ItemNameText.text = model.GetModel.Name;
        if (UI.ItemsNumbersText)
            UI.ItemsNumbersText.text = (currentItem + 1) + "/" + Categories[currentCategory].Models.Count;
        if (UI.LockItemImage)
            UI.LockItemImage.enabled = status == StatusModelShop.Unavailable;
        if (UI.PriceItemText)
        {
            string message = StatusMessage(status);
            // A non-empty status message replaces the price.
            UI.PriceItemText.text = string.IsNullOrEmpty(message) ? model.GetPrice(currency).ToString() : message;
        }
        if (UI.BuyButton)
            UI.BuyButton.interactable = status == StatusModelShop.CanBuy;
        if (UI.DressClothesButton)
        {
            ClothModel cloth = model as ClothModel;
            // The dress button is shown only for cloth models that are already bought.
            UI.DressClothesButton.gameObject.SetActive(cloth != null && model.IsBought());
        }
    }
}
