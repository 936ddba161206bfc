/*
 * Routes the player into enterable buildings. Each ObjectType registers a welcome message and an
 * open callback, and a later registration replaces the earlier one. EnterToInteractive stores the
 * request as pending and shows EnterToHousePanel. That panel's apply event then runs the caller's
 * callback and opens the building, while cancel drops the request.
 */
using System;
using System.Collections.Generic;
using House;
using UnityEngine;

/// <summary>
/// The buildings the player can enter, each registered once under its ObjectType. Entering an
/// interactive object asks through EnterToHousePanel; on apply the building opens.
/// </summary>
public class ControllerEnterToBuilding : MonoBehaviour
{
    public static ControllerEnterToBuilding I;

    class Building
    {
        public string WelcomeMessage;
        public Action<int> Open;
    }

    readonly Dictionary<ObjectType, Building> buildings = new Dictionary<ObjectType, Building>();

    bool pending;
    ObjectType pendingType;
    int pendingID;
    Action pendingCallback;

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        // Subscribed in Start, after every Awake, so the panel's Instance has been set by then.
        if (EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.ApplyHousePanelEvent += OnApply;
            EnterToHousePanel.Instance.CancelHousePanelEvent += OnCancel;
        }
    }

    void OnDestroy()
    {
        if (EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.ApplyHousePanelEvent -= OnApply;
            EnterToHousePanel.Instance.CancelHousePanelEvent -= OnCancel;
        }
        // Cleared only if it still points here, so a newer instance is not unset.
        if (I == this)
            I = null;
    }

    public void RegistryController<TCategory, TModel>(ObjectType type, ControllerShop<TCategory, TModel> shop)
        where TCategory : TemplateCategory<TModel>
        where TModel : class, IShopModel
    {
        // The shop's WelcomeMessage is read at this moment, so it must be set before registering.
        RegistryController(type, shop.WelcomeMessage, shop.EnterShop);
    }

    public void RegistryController(ObjectType type, string welcomeMessage, Action<int> open)
    {
        buildings[type] = new Building() { WelcomeMessage = welcomeMessage, Open = open };
    }

    public string GetWelcomeMessage(ObjectType type)
    {
        Building building;
        return buildings.TryGetValue(type, out building) ? building.WelcomeMessage : string.Empty;
    }

    /// <summary>
    /// The player is at the door of building type: callback runs when the player goes in.
    /// </summary>
    public void EnterToInteractive(ObjectType type, int id, Action callback)
    {
        // Unregistered types are ignored; a second call before the answer overwrites the pending
        // request.
        if (!buildings.ContainsKey(type))
            return;
        pending = true;
        pendingType = type;
        pendingID = id;
        pendingCallback = callback;
        if (EnterToHousePanel.Instance)
            EnterToHousePanel.Instance.OpenPanel(type, id);
        else
            OnApply();
    }

    void OnApply()
    {
        // Guards against apply events fired while nothing is pending here.
        if (!pending)
            return;
        pending = false;
        // The caller's callback runs before the building opens.
        if (pendingCallback != null)
            pendingCallback();
        buildings[pendingType].Open(pendingID);
    }

    void OnCancel()
    {
        pending = false;
    }
}
