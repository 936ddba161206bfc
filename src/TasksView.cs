/*
 * Fills one task card from a TasksModel and lets the list show, hide and move the card by its
 * anchored position.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card of one task in the task list.
/// </summary>
public class TasksView : MonoBehaviour
{
	public Text DescriptionText;
	public Text RewardText;
	public Image TaskIcon;
	public GameObject CompleteMark;

	[HideInInspector] public TasksModel model;

	private RectTransform rect;

	public void SetModel(TasksModel newModel)
	{
		model = newModel;
		DescriptionText.text = model.Description;
		RewardText.text = model.Reward.ToString();
		CompleteMark.SetActive(model.isComplete);
	}

	public void SetActive(bool state)
	{
		gameObject.SetActive(state);
	}

	public void SetPosition(float x)
	{
		// Moves the card horizontally only; the current y is kept.
		SetPosition(new Vector2(x, Rect.anchoredPosition.y));
	}

	public void SetPosition(Vector2 position)
	{
		Rect.anchoredPosition = position;
	}

	private RectTransform Rect
	{
		// Looked up once and cached on first use.
		get
		{
			if (rect == null)
				rect = GetComponent<RectTransform>();
			return rect;
		}
	}
}
