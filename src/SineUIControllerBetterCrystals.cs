using System.Collections.Generic;
using UnityEngine;

public class SineUIControllerBetterCrystals : MonoBehaviour
{
    public Transform prefabHolder;
    public CanvasGroup canvasGroup;
    public Transform[] prefabs; 
    public List<Transform> lt = new List<Transform>(); // list that contains props to enable particle effects

    public int activeNumber;

    // add props to list, so we can enable them later
    public void Start()
    {
        // Copies are created inactive under prefabHolder in prefab order, so lt[i] is the copy of
        // prefabs[i].
        foreach (Transform prefab in prefabs)
        {
           var go = Instantiate(prefab, prefabHolder);
            go.gameObject.SetActive(false);
            lt.Add(go); // it works with list interface instead of a setActive approach
        }

    }

   // when active, toggle effect on props
    public void Update()
    {
        // The selected prop shows only while the canvas group is visible at all, that is any alpha
        // above zero.
        if(canvasGroup.alpha >0f)
        {
            EnableActive();
        }
        else
        {
            ChangeEffect(false);
        }
    }

    // Enable active = false object at index
    public void EnableActive()
    {
        // activeNumber must lie in 0..lt.Count-1, or this throws. Only that entry is touched; the
        // others keep their current state.
        lt[activeNumber].gameObject.SetActive(true);
        ChangeEffect(true);
    }
    public void ChangeEffect(bool bo)
    {
        lt[activeNumber].gameObject.SetActive(bo);
    }

}
