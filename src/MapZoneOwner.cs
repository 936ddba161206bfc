/*
 * Keeps a zone's sprite in step with its owner, fading the old owner's sprite out and then the new
 * owner's sprite in over fadeTime seconds of real time. Setting owner starts a coroutine, so the
 * getter keeps returning the old owner until the fade-out ends. Awake takes the SpriteRenderer
 * from the same object when none is assigned, and removes the component if there is still none.
 */
using System.Collections;
using UnityEngine;

public class MapZoneOwner : MonoBehaviour
{
    public static Color cHidden = new Color(1, 1, 1, 0);
    public static float fadeTime = 1;


    public enum Owner
    {
        None=0,
        Player=1,
        Martinez=2
    }

    public Owner owner
    {
        get
        {
            return _owner;
        }

        set
        {
            StartCoroutine(ChangeOwner(value));
            
        }
    }

    [SerializeField]
    Owner _owner;

    public Owner chTo;

    public SpriteRenderer zoneRenderer;
    public Sprite[] zoneSprites;

    void Awake()
    {
        if (zoneRenderer == null)
        {
            zoneRenderer = GetComponent<SpriteRenderer>();
        }

        if (zoneRenderer == null)
        {
            Debug.LogError("No zone sprite to change on gameobject " + gameObject.name);
            Destroy(this);
            return;
        }
    }

    
    IEnumerator ChangeOwner(Owner newOwner)
    {
        if (newOwner==_owner)
        {
            yield break;
        }

        // A None owner has nothing shown, so there is no fade-out; setting None only hides the
        // zone.
        if (_owner!=Owner.None)
        {
            //Прячем предыдущего хозяина
            float now = Time.realtimeSinceStartup;
            float end = now + fadeTime;
            while (now<end)
            {
                now = Time.realtimeSinceStartup;
                // The fraction falls from 1 to about 0, so the colour goes from opaque white to
                // transparent; realtimeSinceStartup keeps the fade running when timeScale is zero.
                zoneRenderer.color = Color.Lerp(cHidden, Color.white, (end - now) / fadeTime);
                yield return null;
            }
        }

        _owner = newOwner;

        if (_owner!=Owner.None)
        {
            //Проявляем нового
            zoneRenderer.sprite = zoneSprites[((int)_owner)-1];
            float now = Time.realtimeSinceStartup;
            float end = now + fadeTime;
            while (now < end)
            {
                now = Time.realtimeSinceStartup;
                zoneRenderer.color = Color.Lerp(Color.white, cHidden, (end - now) / fadeTime);
                yield return null;
            }
        }
    }





}
