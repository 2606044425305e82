/*
 * Holds the store's pages and shows one of them at a time by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopScrollViewContainer : SingletonMono<ShopScrollViewContainer>
{
    [SerializeField] private List<GameObject> list = new List<GameObject>();
    void Start()
    {
        // Appends every direct child in order after any entries set in the inspector, so an index
        // matches the child order only if the serialized list starts empty.
        for(int i = 0; i < this.transform.childCount; i++)
        {
            list.Add(this.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Shows only the page at index; an index outside the list hides every page.
    /// </summary>
    public void SetGameObjectActive(int index)
    {
        for(int i = 0; i < list.Count; i++)
        {
            if (index == i)
            {
                list[i].gameObject.SetActive(true);
            }
            else
            {
                list[i].gameObject.SetActive(false);
            }
        }
    }

}
