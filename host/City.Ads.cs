// The city's ads: the ad scheduler, the ad on side-mission events, the message panels, the
// offers, the ad bonuses, the health and armour kits, the gems and Pay and Spray.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UserMessages;

public static partial class Scenes
{
    /// <summary>
    /// Builds on objects made earlier. "Canvas" and "PauseMenu" are looked up with GameObject.Find,
    /// which returns only active objects, so both must already exist and be active. A null
    /// "PauseMenu" makes the AddComponent on it throw.
    /// </summary>
    static partial void CityAds()
    {
        var advertising = new GameObject("Advertising");
        advertising.AddComponent<AdGenerator>();

        var soltazoAd = new GameObject("SOLTAZO_AD");
        soltazoAd.AddComponent<SOLTAZOEventsWrapper>();
        var priority = new PriorityADForTaskStates();
        // AdChoices builds the priority table as an array of a private nested pair type. Completed
        // and failed tasks map to Any, and an abandoned task maps to Interstitial.
        Set(priority, "AdType", AdChoices(
            (TaskDefStates.COMPLETE, PriorityADForTaskStates.TypeAD.Any),
            (TaskDefStates.FAIL, PriorityADForTaskStates.TypeAD.Any),
            (TaskDefStates.ABANDONED, PriorityADForTaskStates.TypeAD.Interstitial)));
        // The table is written into the priority object first, and that filled object is then
        // stored in the new SOLTAZO_AD's "ad" member.
        Set(soltazoAd.AddComponent<SOLTAZO_AD>(), "ad", priority);

        // Each of SpriteData's six slots gets its own blank Sprite.
        var sprites = new GameObject("SpriteData").AddComponent<SpriteData>();
        sprites.AdVideoWatch = new Sprite();
        sprites.Restart = new Sprite();
        sprites.Health = new Sprite();
        sprites.Armor = new Sprite();
        sprites.Money = new Sprite();
        sprites.Ammo = new Sprite();

        GameObject canvas = GameObject.Find("Canvas");

        // One panel per kind of message; the offer panel has a view per offer.
        var messages = new GameObject("UserMessages");
        var manager = messages.AddComponent<ManagerUserMessages>();
        messages.AddComponent<ControllerUserDialogMessage>();
        // The hint panel is kept in a local because three objects get the same instance: the
        // manager, ControllerHintMessage and the offer controller.
        UIUserDialogMessage dialog = DialogPanel("Dialog", TypeUserMessage.Dialog, canvas);
        UIUserDialogMessage hint = DialogPanel("Hint", TypeUserMessage.Hint, canvas);
        Set(manager, "m_UIUserDialogMessagePanel", dialog);
        Set(manager, "m_UIUserTopDialogMessagePanel", DialogPanel("TopDialog", TypeUserMessage.TopDialog, canvas));
        Set(manager, "m_UIUserHintMessagePanel", hint);
        Set(manager, "m_UIUserOfferMessagePanel", OfferPanel(canvas));
        Set(messages.AddComponent<ControllerHintMessage>(), "UI", hint);

        var offers = messages.AddComponent<ControllerOfferEvents>();
        Set(offers, "UIUserHintMessagePanel", hint);
        // Offers are spaced by a Period made from 30. The four "change" offers (health, armour,
        // ammo, and health with ammo) all use Dialog messages.
        Set(offers, "m_TimeBetweenOffers", new Period(30f));
        Set(offers, "m_MsgTypeChangeHealth", TypeUserMessage.Dialog);
        Set(offers, "m_MsgTypeChangeArmor", TypeUserMessage.Dialog);
        Set(offers, "m_MsgTypeChangeAmmo", TypeUserMessage.Dialog);
        Set(offers, "m_MsgTypeChangeHealthAndAmmo", TypeUserMessage.Dialog);

        // The bonus panel opens from the plus button; its slots follow the bonuses' order.
        var bonuses = new GameObject("Bonuses").AddComponent<BonusesController>();
        bonuses.PlusButton = Buttons(Child("BonusPlus", canvas), "BonusPlusButton");
        GameObject bonusPanel = Child("BonusesPanel", canvas);
        var uiBonuses = bonusPanel.AddComponent<UIBonusesPanel>();
        bonuses.UIPanel = uiBonuses;
        // The order of this array fixes each BonusPanel's index in QuickBonusesContainers: index 0
        // is health and index 5 is tank.
        string[] slots = { "BonusHealth", "BonusArmor", "BonusPursuit", "BonusAmmo", "BonusMoney", "BonusTank" };
        var quick = new BonusPanel[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            // For "BonusArmor" the loop makes "BonusArmorSlot", which holds the button object
            // "BonusArmor" and the views "BonusArmorName", "BonusArmorNumber",
            // "BonusArmorWatched", "BonusArmorTime" and "BonusArmorTimeText".
            GameObject slot = Child(slots[i] + "Slot", bonusPanel);
            quick[i] = slot.AddComponent<BonusPanel>();
            GameObject button = Child(slots[i], slot);
            // The Button and the Image go on the same object, so the take button's image is also
            // its visual.
            Set(quick[i], "TakeBonusButton", button.AddComponent<Button>());
            Set(quick[i], "TakeBonusButtonImage", button.AddComponent<Image>());
            Set(quick[i], "NameText", Child(slots[i] + "Name", slot).AddComponent<Text>());
            Set(quick[i], "NumberText", Child(slots[i] + "Number", slot).AddComponent<Text>());
            Set(quick[i], "WatchCountText", Child(slots[i] + "Watched", slot).AddComponent<Text>());
            Set(quick[i], "TimeSlider", Child(slots[i] + "Time", slot).AddComponent<Slider>());
            Set(quick[i], "TimeText", Child(slots[i] + "TimeText", slot).AddComponent<Text>());
        }
        Set(uiBonuses, "QuickBonusesContainers", quick);
        // Time bonuses and the image dictionary are empty arrays rather than null, so only the six
        // quick slots carry views.
        Set(uiBonuses, "TimeBonusesContainers", new BonusPanel[0]);
        Set(uiBonuses, "BonusImagesDictionary", new BonusImages[0]);
        Set(uiBonuses, "m_ButtonOn", new Sprite());
        Set(uiBonuses, "m_ButtonOff", new Sprite());
        // The close button calls the panel's cancel handler. The panel is hidden only after it is
        // fully wired.
        Child("BonusesClose", bonusPanel).AddComponent<Button>().onClick.AddListener(uiBonuses.OnClickCancelButton);
        bonusPanel.SetActive(false);

        // The health and armour kits.
        new GameObject("PackagesControl").AddComponent<PackagesControl>();
        var kits = Child("PackagePanel", canvas).AddComponent<UIPanelPackage>();
        // Buttons gives KitHealth id 0 and KitArmor id 1, and the count texts and ButtonObjects
        // follow the same order: index 0 is health, index 1 is armour.
        kits.Buttons = Buttons(kits.gameObject, "KitHealth", "KitArmor");
        kits.Texts = new[] { Child("KitHealthCount", kits.gameObject).AddComponent<Text>(), Child("KitArmorCount", kits.gameObject).AddComponent<Text>() };
        // GameObject.Find searches the whole scene by name. It returns the kit objects made just
        // above only while they are active and no other active object shares the name.
        kits.ButtonObjects = new[] { GameObject.Find("KitHealth"), GameObject.Find("KitArmor") };

        // Gems: the label opens the gems panel of the pause menu; a pickup in the street.
        var pausePanel = GameObject.Find("PauseMenu").AddComponent<UIPausePanel>();
        GameObject gemsPanel = Child("GemsPanel", canvas);
        pausePanel.GemsPanel = gemsPanel.AddComponent<UIGemsPanel>();
        pausePanel.GemsPanel.BackButton = Buttons(gemsPanel, "GemsBack");
        pausePanel.GemsPanel.Gems = Child("GemsCount", gemsPanel).AddComponent<Text>();
        gemsPanel.SetActive(false);
        var gemsLabel = Child("GemsLabel", canvas);
        // UIGemsLabel and its Text sit on the same object. GetComponent below fetches that same
        // UIGemsLabel to attach its button.
        gemsLabel.AddComponent<UIGemsLabel>().Label = gemsLabel.AddComponent<Text>();
        gemsLabel.GetComponent<UIGemsLabel>().GemsButton = Buttons(gemsLabel, "GemsLabelButton");
        var gems = new GameObject("GemsCash");
        gems.transform.position = new Vector3(5f, 0f, 5f);
        gems.AddComponent<BoxCollider>();
        // The street pickup is placed at (5, 0, 5) with a box collider, and its Count is 10.
        gems.AddComponent<GemsCash>().Count = 10;

        // Pay and Spray: a garage that the player's car enters.
        var spray = new GameObject("PayAndSpray");
        spray.transform.position = new Vector3(-20f, 0f, 20f);
        spray.AddComponent<BoxCollider>();
        // TypeEnter limits the zone to the player's vehicle. The zone and PayAndSpray share one
        // object and one box collider at (-20, 0, 20).
        Set(spray.AddComponent<TriggerZone>(), "TypeEnter", TypeEnterTriggerZone.PlayerVehicle);
        spray.AddComponent<PayAndSpray>();
        // A blank clip is registered under "Audio/Repaint", so a lookup of that path finds a clip.
        Resources.Register("Audio/Repaint", new AudioClip());
    }

    /// <summary>
    /// Every object name is built from the prefix. For "Hint" these are "HintPanel", "HintMessage",
    /// "HintMessageOnly", "HintCancelText", "HintAcceptText", "HintCancel" and "HintAccept".
    /// </summary>
    static UIUserDialogMessage DialogPanel(string name, TypeUserMessage type, GameObject canvas)
    {
        GameObject go = Child(name + "Panel", canvas);
        var panel = go.AddComponent<UIUserDialogMessage>();
        panel.TypeMessage = type;
        Set(panel, "MainMessage", Child(name + "Message", go).AddComponent<Text>());
        Set(panel, "MainMesageOnly", Child(name + "MessageOnly", go).AddComponent<Text>());
        Set(panel, "CancelMessage", Child(name + "CancelText", go).AddComponent<Text>());
        Set(panel, "AcceptMesssage", Child(name + "AcceptText", go).AddComponent<Text>());
        // Cancel gets id 0 and Accept id 1, following the order passed to Buttons.
        Set(panel, "Buttons", Buttons(go, name + "Cancel", name + "Accept"));
        Set(panel, "Green", new Color(0f, 1f, 0f, 1f));
        Set(panel, "Gray", new Color(0.5f, 0.5f, 0.5f, 1f));
        // The panel is hidden before it is returned, so every message panel starts closed.
        go.SetActive(false);
        return panel;
    }

    static UIUserOfferMessage OfferPanel(GameObject canvas)
    {
        GameObject go = Child("OfferPanel", canvas);
        var panel = go.AddComponent<UIUserOfferMessage>();
        panel.TypeMessage = TypeUserMessage.Offer;
        UIPointerDownUpElements buttons = Buttons(go, "OfferCancel", "OfferAccept");
        // The order of this array is the order of the containers. Each type's enum name builds its
        // view's names: RepairCar gives "OfferRepairCar" and "OfferRepairCarAcceptText".
        TypeOffer[] types = { TypeOffer.RemoveCrimeLevel, TypeOffer.RepairCar, TypeOffer.RepairTank, TypeOffer.GetTank };
        // OfferContainer is a private nested type, so it is reached by reflection. The array is
        // created with that element type so its runtime type is an OfferContainer array rather
        // than an object array.
        Type containerType = typeof(UIUserOfferMessage).GetNestedType("OfferContainer", BindingFlags.NonPublic);
        Array containers = Array.CreateInstance(containerType, types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            GameObject view = Child("Offer" + types[i], go);
            var offer = view.AddComponent<UIOffer>();
            Set(offer, "ButtonAcceptText", Child("Offer" + types[i] + "AcceptText", view).AddComponent<Text>());
            // Activator.CreateInstance uses the type's parameterless constructor. Each container
            // gets its offer type, its view and the one press set shared by all four.
            object container = Activator.CreateInstance(containerType);
            Set(container, "Type", types[i]);
            Set(container, "Offer", offer);
            Set(container, "Buttons", buttons);
            containers.SetValue(container, i);
        }
        Set(panel, "Offers", containers);
        go.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Turns (state, priority) tuples into an array of the private nested LocalValuePair type,
    /// keeping their order. With the three pairs above, the result has three elements and the first
    /// holds COMPLETE and Any.
    /// </summary>
    static Array AdChoices(params (TaskDefStates state, PriorityADForTaskStates.TypeAD priority)[] choices)
    {
        // If the nested type is not found, GetNestedType returns null and Array.CreateInstance
        // throws ArgumentNullException.
        Type pairType = typeof(PriorityADForTaskStates).GetNestedType("LocalValuePair", BindingFlags.NonPublic);
        Array pairs = Array.CreateInstance(pairType, choices.Length);
        for (int i = 0; i < choices.Length; i++)
        {
            // Each pair is created, filled through Set, and only then stored. That way the array
            // element carries the filled values even if the pair is a boxed struct copied on
            // SetValue.
            object pair = Activator.CreateInstance(pairType);
            Set(pair, "State", choices[i].state);
            Set(pair, "Priority", choices[i].priority);
            pairs.SetValue(pair, i);
        }
        return pairs;
    }
}
