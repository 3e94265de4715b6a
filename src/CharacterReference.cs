using UnityEngine;

/// <summary>
/// Links a scene object to its Character and tints the object's renderer with the character's
/// color.
/// </summary>
public class CharacterReference : MonoBehaviour
{
    public Character Character {get; private set;}

    public void Set(Character character)
    {
        Character = character;
        GetComponent<Renderer>().material.color = character.CharacterColor;
    }
}
