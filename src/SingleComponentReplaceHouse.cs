/*
 * Fills a grid with one slot for each unused user component of the requested type, and closes
 * through the top button manager's back action. OnSetSingleComponent loads the slot prefab once
 * and caches it. On every call it reloads the full user component list, clears the grid and
 * instantiates the matching slots, passing each slot both its own component and the component
 * given by the caller.
 */
using UnityEngine;
using System.Collections.Generic;
public class SingleComponentReplaceHouse : MonoBehaviour {

    public UIGrid singleComponentGrid;
    private GameObject componentSlot;
    private GameObject componentSlotClon;
    List<ComponentData> singleComponentList=new List<ComponentData>();
    public void OnSetSingleComponent(int componentTypeId,ComponentData _componentData)
    {
        if (componentSlot == null)
        {
            componentSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot") as GameObject;
        }
        singleComponentList = ComponentData.getAllUserComponentDataList();
        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // runs and every old slot is removed.
        for (int i = 0; i < singleComponentGrid.transform.childCount; i++)
        {
            GameObject.Destroy(singleComponentGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < singleComponentList.Count; i++)
        {
            // Used components and components of any other type are skipped, so an empty result
            // leaves the grid empty.
            if (!singleComponentList[i].isUsed && singleComponentList[i].componentType==componentTypeId)
            {
                componentSlotClon = GameObject.Instantiate(componentSlot) as GameObject;
                componentSlotClon.transform.parent = singleComponentGrid.transform;
                componentSlotClon.transform.localPosition = Vector3.zero;
                componentSlotClon.transform.localScale = Vector3.one;
                // The suffix is the index in the full list, not among the matches, so names can
                // skip numbers, e.g. 0 then 3.
                componentSlotClon.name = componentSlot.name + i;
                componentSlotClon.GetComponent<MainScreenComponentHouseSlot>().SetComponentData(singleComponentList[i], _componentData);
            }
        }
        singleComponentGrid.enabled = true;
    }
    public void OnClickCloseButton()
    {
        if (MainScreenTopButtonManager.instance != null)
        {
            MainScreenTopButtonManager.instance.OnClickBackButton();
        }
    }
}
