/*
 * Shows a hover box with the name, job and stats of the character model under the mouse.
 */
using UnityEngine;
using TMPro;

public class CharacterViewer : MonoBehaviour
{
    [Header("Character View Box")]
    [SerializeField] RectTransform viewRect;
    [SerializeField] TMP_Text viewName;
    [SerializeField] TMP_Text viewJob;
    [SerializeField] TMP_Text viewStats;
    [SerializeField] LayerMask layerMask;
    
    private void Update()
    {
        // The box is hidden first on every frame, so it disappears as soon as no collider on
        // layerMask is under the cursor.
        viewRect.gameObject.SetActive(false);
        RaycastHit hit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1500, layerMask))
        {
            // Places the box at the screen position of the hit object's pivot; that object must
            // carry a CharacterReference, or the next line fails on null.
            viewRect.position = Camera.main.WorldToScreenPoint(hit.collider.transform.position);
            Character character = hit.collider.gameObject.GetComponent<CharacterReference>().Character;
            viewRect.gameObject.SetActive(true);
            viewName.text = character.Name;
            viewJob.text = character.Job.ToString();
            
            // Health and Sanity print as current/max from their x and y parts.
            viewStats.text = "Здоровье: " + character.Stats.Health.x + "/" + character.Stats.Health.y
            + "\nРассудок: " + character.Stats.Sanity.x + "/" + character.Stats.Sanity.y
            + "\nЖестокость: " + character.Stats.Cruelty
            + "\nИнтрига: "+ character.Stats.Intrigue
            + "\nОбаяние: "+ character.Stats.Charm;
        }
    }
}
