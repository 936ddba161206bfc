using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drops the character's items where it dies: each item is a pickup prefab named
/// "Drop" + its type, placed at the body and named after the item id and amount.
/// </summary>
public class DropOnEvents : MonoBehaviour
{
    public List<CharacterDropInfo> DropItems = new List<CharacterDropInfo>();

    private Healther life;

    void Awake()
    {
        life = GetComponentInParent<Healther>();
    }

    void OnEnable()
    {
        if (life != null)
            life.OnDeath += Drop;
    }

    void OnDisable()
    {
        if (life != null)
            life.OnDeath -= Drop;
    }

    private void Drop(GameObject sender)
    {
        for (int i = 0; i < DropItems.Count; i++)
        {
            CharacterDropInfo item = DropItems[i];
            GameObject prefab = Resources.Load("Drop/" + item.Type) as GameObject;
            if (prefab == null)
                continue;

            GameObject drop = Instantiate(prefab, transform.position + Vector3.up * 0.5f, Quaternion.identity);
            drop.name = item.Type + "_" + item.ID + "_" + Random.Range(item.MinCount, item.MaxCount + 1);
        }
    }
}
