/*
 * Picks a loading-screen background index and loads the matching sprite from Resources in an
 * aspect-ratio variant. Init classifies the screen once as 16:9 or 4:3. SetRandomImage chooses img
 * by platform and maps it to an atlas through IndexByAtlasName. It then loads that atlas folder
 * and searches for a sprite named "<ratio>_<img>", retrying with the 16:9 name when a 4:3 sprite
 * is missing. GetIndex exposes the chosen index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchPromoImage : MonoBehaviour
{
    [SerializeField] private int m_WomanImageID = default;
    public bool SwitchOnAwake;
    public Image LoadBackImage;
    public int[] IndexLoadingImages;
    [SerializeField] Node[] IndexByAtlasName;

    private Sprite LoadSpriteFromAtlasByName(string atlas, string nameSprite)
    {
        // Loads every sprite under "LoadingImages/<atlas>" and returns the first one whose name
        // matches, or null if none does.
        Sprite[] AllSp = Resources.LoadAll<Sprite>(m_LoadImagesKey + "/" + atlas);
        if (AllSp != null)
        {
            for (int id = 0; id < AllSp.Length; id++)
            {
                if (AllSp[id].name == nameSprite)
                    return AllSp[id];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the atlas of the first node that lists index, or null if no node does; a null result
    /// makes SetRandomImage stop without touching the sprite.
    /// </summary>
    private string IndexToNameAtlas(int index)
    {
        for (int i = 0; i < IndexByAtlasName.Length; i++)
        {
            int[] indexs = IndexByAtlasName[i].IndexsImg;
            for (int j = 0; j < indexs.Length; j++)
            {
                if (indexs[j] == index)
                    return IndexByAtlasName[i].AtlasName;
            }
        }
        return null;
    }
    /// <summary>
    /// Stays -1 until a platform branch assigns it; on platforms other than Android and iPhone it
    /// keeps its previous value.
    /// </summary>
    int img = -1;
    PlatformAR pl = PlatformAR.AR0;

    public int GetIndex()
    {
        return img;
    }

    private void OnValidate()
    {
        // Outside play mode this classifies the screen as soon as the inspector validates.
        if (!Application.isPlaying)
            Init();
    }
    private void OnDestroy()
    {
        if (!Application.isPlaying)
            LoadBackImage.sprite = null;
    }

    private void Init()
    {
        if (pl == PlatformAR.AR0)
        {
            // A width-to-height ratio above 1.55 counts as 16:9, so 1920x1080 (1.78) is 16:9 and
            // 1024x768 (1.33) is 4:3. Because pl is set only while it is still AR0, later
            // resolution changes do not reclassify the screen.
            if ((float)Screen.width / Screen.height > 1.55f)
            {
                pl = PlatformAR.AR16_9;
            }
            else
            {
                pl = PlatformAR.AR4_3;
            }
        }
    }

    private void Awake()
    {
        Init();

        if (SwitchOnAwake)
        {
            SetRandomImage();
        }
    }

    /// <summary>
    /// This value serves as both the Resources folder and the PlayerPrefs key for the iPhone
    /// counter.
    /// </summary>
    private string m_LoadImagesKey = "LoadingImages";

    [System.Serializable]
    private class Node
    {
        public int[] IndexsImg;
        public string AtlasName;
    }

    [ContextMenu("SetRandomImage")]
    public void SetRandomImage()
    {
        if (IndexLoadingImages == null || IndexLoadingImages.Length == 0)
        {
            if (LoadBackImage)
                LoadBackImage.color = Color.black;
            return;
        }
        // With no saved key, counter starts at 4, so on iPhone the first four calls pick
        // m_WomanImageID and save 3, 2, 1 and 0. After that, the choice is random.
        int counter = 4;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                img = IndexLoadingImages[UnityEngine.Random.Range(0, IndexLoadingImages.Length)];
                break;
            case RuntimePlatform.IPhonePlayer:
                if (PlayerPrefs.HasKey(m_LoadImagesKey))
                {
                    counter = PlayerPrefs.GetInt(m_LoadImagesKey);
                }
                if (counter <= 0)
                {
                    //Выбираем случайное фото
                    img = IndexLoadingImages[UnityEngine.Random.Range(0, IndexLoadingImages.Length)];

                }
                else
                {
                    //Выбираем фото девушки
                    img = m_WomanImageID;
                    counter--;
                    PlayerPrefs.SetInt(m_LoadImagesKey, counter);
                    PlayerPrefs.Save();
                }
                break;
            default:
                break;
        }

        string nameAtlas = IndexToNameAtlas(img);
        if (string.IsNullOrEmpty(nameAtlas))
            return;
        Sprite sp = LoadSpriteFromAtlasByName(nameAtlas, pl + "_" + img);
        if (sp == null)
        {
            // A 4:3 miss switches pl to 16:9 for the rest of this instance's life.
            if (pl == PlatformAR.AR4_3)
            {
                pl = PlatformAR.AR16_9;
                sp = LoadSpriteFromAtlasByName(nameAtlas, pl + "_" + img);
            }
        }
        if (sp != null)
        {
            if (LoadBackImage)
                LoadBackImage.sprite = sp;
        }
    }
}
