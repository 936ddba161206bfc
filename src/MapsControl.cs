/*
 * Switches the screen between the big map and the minimap. Start subscribes to the minimap button
 * and the pause panel, then begins with the minimap shown. Clicking the minimap opens the big map.
 * Closing the pause panel returns to the minimap. MapObjects is activated along with whichever map
 * is shown. It is deactivated only when the other map is not enabled.
 */
using UnityEngine;

public class MapsControl : MonoBehaviour
{
    private void Start()
    {
        UIGamePanel.I.ClickButtonMiniMap += OnClickMiniMap;
        UIPausePanel.I.Activity += OnActivityPausePanel;
        HideMap();
        ShowMiniMap();
    }

    [HideInInspector]
    public GameMaps.NewMapController BigMap;
    [HideInInspector]
    public NewMiniMapController MiniMap;
    [HideInInspector]
    public GameMaps.MapObjectController MapObjects;

    private void OnClickMiniMap()
    {
        ShowMap();
        HideMiniMap();
    }
    private void OnActivityPausePanel(int id, bool status)
    {
        // A true status means the panel is opening, and then the maps are left unchanged.
        if (status)
        {
            return;
        }
        HideMap();
        ShowMiniMap();
    }

    public void HideMap()
    {
        BigMap.Show(false);
        // Map objects are only turned off when the minimap exists and is disabled, because the
        // minimap still needs them otherwise.
        if (MiniMap != null && !MiniMap.enabled && MapObjects != null)
        {
            MapObjects.Active(false);
        }
    }

    /// <summary>
    /// Скрываем классический MiniMap
    /// </summary>
    public void HideMiniMap()
    {
        MiniMap.Show(false);
        // Map objects stay active while the big map is enabled.
        if (!BigMap.enabled)
        {
            MapObjects.Active(false);
        }
    }

    /// <summary>
    /// Показываем большую карту
    /// </summary>
    public void ShowMap()
    {
        BigMap.Show(true);
        if (!MapObjects.enabled)
        {
            MapObjects.Active(true);
        }
    }

    /// <summary>
    /// Показываем классический MiniMap
    /// </summary>
    public void ShowMiniMap()
    {
        if (MiniMap != null)
        {
            MiniMap.Show(true);
        }
        if (MapObjects != null && !MapObjects.enabled)
        {
            MapObjects.Active(true);
        }
    }

    public void ShowMap(bool state)
    {
        if (state)
        {
            ShowMap();
        }
        else
        {
            HideMap();
        }
    }

    public void ShowMiniMap(bool state)
    {
        if (state)
        {
            ShowMiniMap();
        }
        else
        {
            HideMiniMap();
        }
    }
}
