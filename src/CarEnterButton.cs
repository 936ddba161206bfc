/*
 * Shows the enter-car or exit-car sprite on its own Image and toggles its GameObject; Active is
 * ignored once OnDestroy has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarEnterButton : MonoBehaviour
{
    public Sprite InCar;
    public Sprite OutCar;

    private Image thisImg;
    private bool isDestroy = false;

    public void SetSprite(bool state)
    {
        // True selects OutCar and false selects InCar; Awake must already have cached thisImg.
        thisImg.sprite = state ? OutCar : InCar;
    }

    public void Active(bool state)
    {
        if (isDestroy)
            return;
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(state);
        }
    }

    private void OnDestroy()
    {
        isDestroy = true;
    }

    private void Awake()
    {
        thisImg = this.GetComponent<Image>();
    }
}
