/*
 * Shows a blocking message panel and pauses the game around it, working with
 * ControllerFocusApplication focus events and the mobile joystick. SetMessage deep-pauses, records
 * whether the joystick was visible, hides it and fills the panel. When the app loses focus, the
 * panel shows the pause text. Releasing the button un-pauses and raises a Focus event with option
 * 2, which closes the panel and restores the joystick. Only the first instance is kept; any
 * duplicate removes itself in Awake.
 */
using UnityEngine;

public class ControllerMessageForUser : MonoBehaviour
{
	#region public fields
	public UIMessageForUser UIMessagePanel;
	public static ControllerMessageForUser I;
#endregion

	#region private fields
	/// <summary>
	/// Index 0 holds the Russian text and index 1 the English; StaticData.RUL picks one when focus
	/// is lost.
	/// </summary>
	public string[] RusEng_AppPause;

	bool isLastPaused = false;
	bool focus = false;
	bool AdFocus = false;
	bool isEditor = false;

	/// <summary>
	/// -1 means no saved joystick state, 0 means it was hidden and 1 that it was shown.
	/// </summary>
	int m_JoystickState = 0;
#endregion

	#region MonoBehaviour methods
	public void SetMessage(string msg, TypeMessageForUser type = TypeMessageForUser.Message)
	{
		ControllerFocusApplication.Static_DeepPause();
		m_JoystickState = -1;
		if(MobileJoystick.I != null)
		{
			m_JoystickState = MobileJoystick.I.IsShow ? 1 : 0;
			MobileJoystick.I.Hide();
		}
		UIMessagePanel.SetParameters(msg, type);
	}
	
	void Awake()
	{
		if (I != null)
		{
			EditorDebugError.DublicateScript(GetType(), I.gameObject, gameObject);
			Destroy(this);
			return;
		}
		I = this;
	}
	
	void Start()
	{
		UIMessagePanel.Button.Callback += OnClickButton;
		ControllerFocusApplication.ChangeFocus += OnChangeFocus;
	}

	void OnDestroy()
	{
		ControllerFocusApplication.ChangeFocus -= OnChangeFocus;
	}

	void OnChangeFocus(ControllerFocusApplication.FocusState state, int options)
	{
		if (state == ControllerFocusApplication.FocusState.UnFocus)
		{
			UIMessagePanel.SetParameters(StaticData.RUL ? RusEng_AppPause[0] : RusEng_AppPause[1], TypeMessageForUser.Message);
		}
		else if (state == ControllerFocusApplication.FocusState.Focus)
		{
			// Only option 2 and a manual focus close the panel; OnClickButton sends 2.
			if (options == 2 || options == ControllerFocusApplication.Options.MANUAL)
			{
				UIMessagePanel.Active(false);
				if(MobileJoystick.I != null && m_JoystickState != -1)
				{
					if(m_JoystickState == 1)
						MobileJoystick.I.Show();
					// Reset to -1 so that a later Focus event does not show the joystick again.
					m_JoystickState = -1;
				}
			}
		}
	}

	void OnClickButton(int id, bool status)
	{
		// A true status is ignored; only a false status un-pauses and closes the panel.
		if (status) return;
		ControllerFocusApplication.Static_UnDeepPause();
		ControllerFocusApplication.CallChangeFocus (ControllerFocusApplication.FocusState.Focus, 2);
	}
#endregion
}
