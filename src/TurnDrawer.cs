using System.Collections.Generic;
using UnityEngine;

public class TurnDrawer : MonoBehaviour
{
    [Header("Action Buttons")]
    [SerializeField] Transform actionRectTransform;
    [SerializeField] GameObject characterActionRectPrefab;
    [SerializeField] Vector3 actionRectSize;

    private void Awake()
    {
        // Awake runs before any Start, so CityManager.Start can reach this instance through
        // TurnManager.
        Global.TurnDrawer = this;
    }

    /// <summary>
    /// Creates one panel per cultist, each shifted by one more actionRectSize; the third panel (i =
    /// 2) sits 2 * actionRectSize from the anchor. Panels from earlier calls are destroyed first.
    /// </summary>
    public void RedrawPopulation(List<Character> cultists)
    {
        foreach(Transform oldRect in actionRectTransform){Destroy(oldRect.gameObject);}
        for(int i = 0; i < cultists.Count; i++)
        {
            GameObject actionRect = Instantiate(characterActionRectPrefab, actionRectTransform.position - i * actionRectSize, Quaternion.identity);
            // SetParent with one argument keeps the world position computed above.
            actionRect.transform.SetParent(actionRectTransform);
            CharacterActionUIReference reference = actionRect.GetComponent<CharacterActionUIReference>();
            reference.CharacterName.text = cultists[i].Name;
            reference.CharacterIcon.color = cultists[i].CharacterColor;
        }
    }
}
