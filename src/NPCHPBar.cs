/*
 * Displays one NPC's health as a fill bar that turns red below a quarter. The bar follows a
 * Healther through its OnChangeHealth event, set in the Inspector or by SetNPC. It hides itself
 * once that Healther is destroyed or deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCHPBar : MonoBehaviour
{
    [SerializeField] private Image barIMG;
    [SerializeField] private Image backgroundIMG;
    [SerializeField] private Image npcFaceIMG;
    [SerializeField] private Sprite barGreen;
    [SerializeField] private Sprite barRed;
    [SerializeField] private Sprite backgroundGreen;
    [SerializeField] private Sprite backgroundRed;
    [SerializeField] private Healther npcHealther;

    void Start()
    {
        if (!npcHealther)
        {
            // With no Healther to show, the bar hides itself.
            gameObject.SetActive(false);
            return;
        }

        // SetNPC may have subscribed already.
        npcHealther.OnChangeHealth -= ChangeHPBar;
        npcHealther.OnChangeHealth += ChangeHPBar;
        SetBar((float) npcHealther.HP / npcHealther.Health);
    }

    private void Update()
    {
        if (npcHealther == null || !npcHealther.gameObject.activeSelf)
        {
            // ReferenceEquals tells a destroyed Healther, which Unity's == reports as null, apart
            // from an empty field. That way the handler is still removed from a destroyed one.
            if (!ReferenceEquals(npcHealther, null))
                npcHealther.OnChangeHealth -= ChangeHPBar;
            npcHealther = null;
            gameObject.SetActive(false);
        }
    }

    private void ChangeHPBar(int hp, int max)
    {
        // The ratio is clamped: 30 of 40 gives 0.75 and green sprites, and 8 of 40 gives 0.2 and
        // red ones.
        SetBar(Mathf.Clamp(hp / (float) max, 0, 1));
    }

    private void SetBar(float fill)
    {
        barIMG.fillAmount = fill;
        if (barIMG.fillAmount < 0.25f)
        {
            // Each sprite is swapped only when it is assigned and differs from the current one.
            if (barRed && barIMG.sprite != barRed)
            {
                barIMG.sprite = barRed;
            }

            if (backgroundRed && backgroundIMG.sprite != backgroundRed)
            {
                backgroundIMG.sprite = backgroundRed;
            }
        }
        else
        {
            if (barGreen && barIMG.sprite != barGreen)
            {
                barIMG.sprite = barGreen;
            }

            if (backgroundGreen && backgroundIMG.sprite != backgroundGreen)
            {
                backgroundIMG.sprite = backgroundGreen;
            }
        }
    }

    public void SetNPC(GameObject newNpc)
    {
        // The bar leaves the NPC it tracked before.
        if (!ReferenceEquals(npcHealther, null))
            npcHealther.OnChangeHealth -= ChangeHPBar;
        npcHealther = newNpc.GetComponent<Healther>();
        // If newNpc has no Healther, the field ends up null and the bar keeps its current
        // visibility. Update then hides it on the next frame if it is shown.
        if (npcHealther)
        {
            npcHealther.OnChangeHealth += ChangeHPBar;
            gameObject.SetActive(true);
        }
    }

    public void SetNpcFace(Sprite NewNpcFace)
    {
        if (NewNpcFace)
        {
            npcFaceIMG.sprite = NewNpcFace;
        }
    }
}
