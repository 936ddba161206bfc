/*
 * Switches between side panels, showing at most one at a time and tinting its button, with -1
 * standing for the map view.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightPanel : MonoBehaviour 
{
	public GameObject[] Panels;
    public Image[] PanelButtons;
    public Image MapButton;
    public GameObject SettingsPanel;
    

	private Color clrActive = new Color(0, 0, 0, 0.5f);
	private Color clrInactive = new Color (0, 0, 0, 0f);
    
	void Awake () 
	{
	}
	
    void OnEnable()
    {
		// Each time the component is enabled, it starts back on the map view with every panel
		// hidden.
		SetPanel (-1);
    }

    void OnDisable()
    {
    }

    public void SetPanel(int type)
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			Panels [i].SetActive (i == type);
			// PanelButtons is indexed with the Panels index, so it needs at least as many entries
			// as Panels.
			if (PanelButtons [i] != null)
				PanelButtons [i].color = (i == type) ? clrActive : clrInactive;
		}

		// For example, SetPanel(2) activates only Panels[2], darkens its button and leaves the map
		// button clear.
		MapButton.color = (type == -1) ? clrActive : clrInactive;
	}

    public void OpenOrCloseSettings(bool active)
    {
        SettingsPanel.SetActive(active);
    }
}
