using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// Panel for one character: exposes the name and icon that TurnDrawer fills and highlights one
/// action button.
/// </summary>
public class CharacterActionUIReference : MonoBehaviour
{
    [SerializeField] TMP_Text characterName;
    [SerializeField] Image characterIcon;
    [SerializeField] List<Button> buttons;

    public TMP_Text CharacterName => characterName;
    public Image CharacterIcon => characterIcon;

    /// <summary>
    /// Resets every button to a default block with a white normal color, then turns buttons[type]
    /// green, so exactly one stays highlighted; type must be a valid index into buttons.
    /// </summary>
    public void PressButton(int type)
    {
        foreach(Button button in buttons)
        {
            ColorBlock oldColors = ColorBlock.defaultColorBlock;
            oldColors.normalColor = Color.white;
            button.colors = oldColors;
        }

        ColorBlock colors = ColorBlock.defaultColorBlock;
        colors.normalColor = Color.green;
        buttons[type].colors = colors;

    }
}
