/*
 * Shows the first-aid and armor package counts from PackagesControl and uses a package when its
 * button is released. InitStart caches the object and controller, then calls SetEnable, which
 * subscribes to the button and change events and pulls the current counts. SetDisable
 * unsubscribes. OnChange treats the package id as an index into Texts and ButtonObjects and hides
 * a button when its count is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPackage : FreeMonoBehaviourTemplate
{
    private GameObject self;
    private PackagesControl pc;

    public UIPointerDownUpElements Buttons;
    public UnityEngine.UI.Text[] Texts;
    public GameObject[] ButtonObjects;

    protected override void InitStart()
    {
        self = gameObject;
        pc = PackagesControl.I;
        SetEnable();
    }
    protected override void SetDisable()
    {
        if (Buttons != null)
            Buttons.Callback -= OnClickButtons;
        if (pc != null)
            pc.Change -= OnChange;
    }
    protected override void SetEnable()
    {
        Buttons.Callback += OnClickButtons;
        pc.Change += OnChange;

        int count = 0;
        // count is passed by ref, and the same variable is reused for each package query.
        pc.GetData((int)TypePackage.FirstAid, ref count);
        OnChange((int)TypePackage.FirstAid, count);
        pc.GetData((int)TypePackage.Armor, ref count);
        OnChange((int)TypePackage.Armor, count);
    }

    public void Active(bool state)
    {
        if (self.activeSelf != state)
            self.SetActive(state);
    }
    private void OnChange(int id, int count)
    {
        // Ids beyond Texts are ignored, so ButtonObjects needs at least as many entries as Texts.
        if (id >= Texts.Length)
            return;
        Texts[id].text = count.ToString();

        if (ButtonObjects[id].activeSelf != count > 0)
            ButtonObjects[id].SetActive(count > 0);
    }
    void OnClickButtons(int id, bool state)
    {
        // Acts on release (state false); button 0 uses a health package and button 1 an armor
        // package.
        if (state)
            return;
        switch (id)
        {
            case 0:
                pc.UseHealthPackage();
                break;

            case 1:
                pc.UseArmorPackage();
                break;

            default:
                break;
        }
    }
}
