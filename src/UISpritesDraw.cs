/*
 * Shows a count as a row of icons: on Awake it gathers child Images named Icon, and Set gives the
 * first value of them OnSprite and the rest OffSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpritesDraw : ActivityTemplate
{
    #region Fields And Properties
    public const string NameSprite = "Icon";
    
    [System.NonSerialized, HideInInspector]
    public Image[] Sprites;
    [Header("Get Images from childs with \"Icon\" name")]
    public Sprite OnSprite;
    public Sprite OffSprite;

    #endregion

    #region Callbacks
    
    public void Set(int value)
    {
        for(int i = 0; i < value; i++)
        {
            Sprites[i].sprite = OnSprite;
        }
        
        // With 5 icons and value 3, indices 0 to 2 get OnSprite and 3 to 4 get OffSprite; value 0
        // turns all of them off.
        for(int i = value; i < Sprites.Length; i++)
        {
            Sprites[i].sprite = OffSprite;
        }
    }
    #endregion

    #region Init
    
    protected override void InitAwake()
    {
        base.InitAwake();
        InitSprites();
    }

    private void InitSprites()
    {
        // Inactive children are included; matches are compacted to the front of this array in
        // hierarchy order, then copied into an array of exact size.
        var sprs = GetComponentsInChildren<Image>(true);
        int count = 0;
        for(int i =  0; i < sprs.Length; i++)
        {
            if(sprs[i].name == NameSprite)
                sprs[count++] = sprs[i];
        }
        Sprites = new Image[count];
        for(int i = 0; i < count; i++)
        {
            Sprites[i] = sprs[i];
        }
    }
    #endregion
}
