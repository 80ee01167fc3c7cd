// Stand-in for the EZGUI control set: the scroll list (holds its items, numbers them, keeps a
// scroll position from 0, the first item, to 1, the last; items placed under it in a view join it)
// and the interactive panel.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour, IUIObject
{
    readonly List<IUIListObject> items = new List<IUIListObject>();
    public float ScrollPosition;

    /// <summary>Items placed under the list in its view join it, in order (EZGUI's scene items).</summary>
    void Awake()
    {
        foreach (Transform t in transform)
        {
            IUIListObject item = (IUIListObject)t.gameObject.GetComponent(typeof(IUIListObject));
            if (item != null && !items.Contains(item)) Add(item);
        }
    }

    public int Count { get { return items.Count; } }
    public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

    /// <summary>Makes an item from a prefab (as Instantiate does, under this list) and adds it.</summary>
    public IUIListObject CreateItem(GameObject prefab)
    {
        GameObject go = prefab.Clone(transform);
        go.name = prefab.name + "(Clone)";
        go.Activate();
        IUIListObject item = (IUIListObject)go.GetComponent(typeof(IUIListObject));
        if (item == null) { Debug.LogError("UIScrollList: prefab " + prefab.name + " has no list item"); Destroy(go); return null; }
        Add(item);
        return item;
    }
    public void AddItem(GameObject itemGO)
    {
        IUIListObject item = (IUIListObject)itemGO.GetComponent(typeof(IUIListObject));
        if (item == null) { Debug.LogError("UIScrollList: " + itemGO.name + " is no list item"); return; }
        itemGO.transform.parent = transform;
        Add(item);
    }
    void Add(IUIListObject item)
    {
        item.Index = items.Count;
        items.Add(item);
    }

    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= items.Count) return;
        IUIListObject item = items[index];
        items.RemoveAt(index);
        if (destroy) Destroy(item.gameObject);
        RepositionItems();
    }
    public void ClearList(bool destroy)
    {
        if (destroy) foreach (IUIListObject item in items) Destroy(item.gameObject);
        items.Clear();
        ScrollPosition = 0f;
    }
    /// <summary>Numbers the items by their place in the list.</summary>
    public void RepositionItems()
    {
        for (int i = 0; i < items.Count; i++) items[i].Index = i;
    }

    public void ScrollListTo(float pos) { ScrollPosition = pos; }
    public void ScrollToItem(int index, float scrollTime)
    {
        ScrollPosition = items.Count > 1 ? Mathf.Clamp(index, 0, items.Count - 1) / (float)(items.Count - 1) : 0f;
    }
}

/// <summary>A panel that holds controls and plays its animation.</summary>
public class UIInteractivePanel : MonoBehaviour, IUIObject { }
