/*
 * Sends message requests to one UI panel per TypeUserMessage and runs the caller's accept or
 * cancel callback when that panel reports a button result. Start maps each serialized panel by its
 * type and subscribes to its ButtonStatus. SetMessage shows the parameters on the matching panel,
 * abandons any message of that type still pending, then stores the new message as pending. The
 * next button status for that type uses the pending message once and clears it. The static
 * ShowMessage and ButtonsStatus events let other code watch both steps.
 */
using UnityEngine;
using System.Collections.Generic;
using UserMessages;
using System;

public class ManagerUserMessages : MonoBehaviour
{
	#region public fields
	/// <summary>
	/// Before is raised just ahead of filling the panel; After is raised only if the panel accepted
	/// the parameters.
	/// </summary>
	public enum TypeOrderShowMessage
	{
		Before,
		After
	}
	[SerializeField]UIUserDialogMessage m_UIUserDialogMessagePanel;
	[SerializeField]UIUserDialogMessage m_UIUserTopDialogMessagePanel;
	[SerializeField]UIUserDialogMessage m_UIUserHintMessagePanel;
	[SerializeField]UIUserOfferMessage m_UIUserOfferMessagePanel;
	#endregion

	#region public static fields
	public static event Action<TypeOrderShowMessage, TypeUserMessage> ShowMessage;
	public static event Action<TypeUserMessage, TypeButton> ButtonsStatus;
	#endregion

	#region private fields
	static ManagerUserMessages I;
	/// <summary>
	/// Pairs a panel with the message shown on it that still waits for a button result; LastMessage
	/// is null when nothing is pending.
	/// </summary>
	private class Node
	{
		public UIUserMessageElement UI;
		public DefaultUserMessageParams LastMessage;
	}
	/// <summary>
	/// The key is the panel's TypeUserMessage cast to int; 5 is only the starting capacity.
	/// </summary>
	Dictionary<int, Node> m_UIMessageElems = new Dictionary<int, Node>(5);
	#endregion
	
	#region Mono methods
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
		InitUI();
	}

	void OnDestroy()
	{
		// A duplicate removed in Awake leaves the live instance and its subscribers alone.
		if (I != this) return;
		InitUICallback(false);
		// Clearing the static events stops subscribers from a destroyed scene being called later.
		ShowMessage = null;
		ButtonsStatus = null;
		I = null;
	}
	#endregion

	#region private methods
	void AddUIElement(UIUserMessageElement elem)
	{
		if (elem == null) return;
		int key = (int)elem.TypeMessage;
		// The first panel registered for a type is kept; a later panel of the same type is
		// ignored.
		if (!m_UIMessageElems.ContainsKey(key))
			m_UIMessageElems.Add(key, new Node(){UI = elem});
	}
	
	void AddRemoveLastMessage(DefaultUserMessageParams last, bool add)
	{
		if (last == null) return;
		int key = (int)last.TypeMessage;
		Node node;
		// Nothing is stored or cleared when no panel of that type is registered.
		if (m_UIMessageElems.TryGetValue(key, out node))
			node.LastMessage = add ? last : null;
	}
	
	DefaultUserMessageParams GetLastMessage(TypeUserMessage typeMessage)
	{
		int key = (int)typeMessage;
		Node node;
		if (m_UIMessageElems.TryGetValue(key, out node))
			return node.LastMessage;
		return null;
	}
	
	void InitUI()
	{
		AddUIElement(m_UIUserDialogMessagePanel);
		AddUIElement(m_UIUserTopDialogMessagePanel);
		AddUIElement(m_UIUserHintMessagePanel);
		AddUIElement(m_UIUserOfferMessagePanel);
		InitUICallback(true);
	}
	
	void InitUICallback(bool state)
	{
		// It always unsubscribes first, so repeated calls with true never attach the handler
		// twice; false leaves every panel detached.
		if (m_UIUserDialogMessagePanel)
			m_UIUserDialogMessagePanel.ButtonStatus -= OnButtonsStatus;
		if (m_UIUserTopDialogMessagePanel)
			m_UIUserTopDialogMessagePanel.ButtonStatus -= OnButtonsStatus;
		if (m_UIUserHintMessagePanel)
			m_UIUserHintMessagePanel.ButtonStatus -= OnButtonsStatus;
		if (m_UIUserOfferMessagePanel)
			m_UIUserOfferMessagePanel.ButtonStatus -= OnButtonsStatus;
		if (state)
		{
			if (m_UIUserDialogMessagePanel)
				m_UIUserDialogMessagePanel.ButtonStatus += OnButtonsStatus;
			if (m_UIUserTopDialogMessagePanel)
				m_UIUserTopDialogMessagePanel.ButtonStatus += OnButtonsStatus;
			if (m_UIUserHintMessagePanel)
				m_UIUserHintMessagePanel.ButtonStatus += OnButtonsStatus;
			if (m_UIUserOfferMessagePanel)
				m_UIUserOfferMessagePanel.ButtonStatus += OnButtonsStatus;
		}
	}

	void InnerSetMessage(DefaultUserMessageParams prmts)
	{
		if (prmts == null) return;
		// Messages with no callbacks are rejected before any panel or event is touched.
		if (prmts.OnAccept == null && prmts.OnCancel == null) return;
		// The previous pending message is abandoned, running its OnCancel, before the new one is
		// stored. In the other order, the new message would be the one abandoned.
		if (Show(prmts))
		{
			// закрывает все предыдущий UIMessage
			OnButtonsStatus(prmts.TypeMessage, TypeButton.Abandoned);
			// присоеденяеит при показе, отсоеденяеить при вызове кнопки
			AddRemoveLastMessage(prmts, true);
		}
	}
	
	void CallShowMessageEvent(TypeOrderShowMessage order, TypeUserMessage type)
	{
		// Вызывает события, что сообщение будет/было показана, 
		if (ShowMessage != null)
			ShowMessage(order, type);
	}
	
	void AllDeactiveUI()
	{
		// Only panels that are active get closed, and each one closed abandons that type's pending
		// message.
		foreach (var node in m_UIMessageElems.Values)
			DeactiveGoUI(node.UI.TypeMessage, node.UI.gameObject);
	}
	
	void DeactiveGoUI(TypeUserMessage type, GameObject go)
	{
		if (go != null && go.activeSelf)
		{
			go.SetActive(false);           // закрытие
			// Abandoned falls to the default branch of OnButtonsStatus, so the pending message's
			// OnCancel runs.
			OnButtonsStatus(type, TypeButton.Abandoned);
		}
	}
	
	void DeactiveUI(TypeUserMessage type)
	{
		Node node;
		if (m_UIMessageElems.TryGetValue((int)type, out node))
			DeactiveGoUI(type, node.UI.gameObject);
	}
	
	bool Show(DefaultUserMessageParams prmts)
	{
		TypeUserMessage typeKey = prmts.TypeMessage;
		Node node;
		// When no panel exists for the type, this returns false and raises no event.
		bool tryShow = m_UIMessageElems.TryGetValue((int)typeKey, out node);
		if (tryShow)
		{
			CallShowMessageEvent(TypeOrderShowMessage.Before, typeKey);
			// If SetParameters refuses, After is not raised and the message already pending stays
			// in place.
			tryShow = node.UI.SetParameters(prmts.GetUIParams());
			if (tryShow) 
				CallShowMessageEvent(TypeOrderShowMessage.After, typeKey);
		}
		
		return tryShow;
	}
	
	void OnButtonsStatus(TypeUserMessage typeMessage, TypeButton status)
	{
		DefaultUserMessageParams message = GetLastMessage(typeMessage);
		if (message == null) return;
		// The message is cleared before its callbacks run. This way a callback that shows a new
		// message of the same type leaves that new message pending instead of having it wiped
		// afterwards.
		AddRemoveLastMessage(message, false);
		
		Action OnAccept = message.OnAccept;
		Action OnCancel = message.OnCancel;
		// Accept runs OnAccept. Exit, Cancel, Error and any other status, Abandoned included, run
		// OnCancel.
		switch(status)
		{
		case TypeButton.Accept: 
			if(OnAccept != null)
				OnAccept();
			break;
			
		case TypeButton.Exit:
		case TypeButton.Cancel:
			if(OnCancel != null)
				OnCancel();
			break;

		case TypeButton.Error: 
			if(OnCancel != null)
				OnCancel();
			break;
			
		default:
			if(OnCancel != null)
				OnCancel();
			break;
		}
		// Listeners hear only about messages that were pending, because a status with nothing
		// stored returns earlier.
		if(ButtonsStatus != null)
			ButtonsStatus(typeMessage, status);
	}
#endregion

	#region Engine methods
	static bool Can
	{
		get	{return I != null && I.gameObject != null;}
	}
	
	public static void SetMessage(DefaultUserMessageParams prmts)
	{
		if (Can)
			I.InnerSetMessage(prmts);
	}
	
	public static void HideAll()
	{
		if (Can)
			I.AllDeactiveUI();
	}
	
	public static void Hide(TypeUserMessage typeMessage)
	{
		if (Can)
			I.DeactiveUI(typeMessage);
	}
	#endregion
}
