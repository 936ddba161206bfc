/*
 * Declares only a private constant of five visible categories.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WrapperUI : MonoBehaviour
{
	private const int CATEGORIES_VISIBLE = 5;
}
