/*
 * Sets up the city at scene start: it builds the city, spawns one prefab per character, marks the
 * cultists, then opens the first turn. The order matters, because drawing and choosing cultists
 * need Global.City, and the first turn reads the cultists just chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityManager : MonoBehaviour
{
    [SerializeField] int DistrictAmount;
    [SerializeField] int PopulationAmount;
    [SerializeField] int CultistAmount; 

    [Header("City Draw")]
    [SerializeField] Transform cityTransform;
    [SerializeField] GameObject characterPrefab;

    private void Start()
    {
        CreateCity();
        DrawCity();
        ChooseCultists();
        Global.TurnManager.StartNewTurn();
    }

    private void CreateCity()
    {
        Global.City = new City(DistrictAmount, PopulationAmount);
    }

    private void DrawCity()
    {
        foreach(District district in Global.City.Districts)
        {
            foreach(Character character in district.Population)
            {
                Vector3 position = cityTransform.position;
                position.y = 0;
                // Spawns lie on the y = 0 plane, within ±22 on x and ±12 on z of cityTransform.
                Instantiate(characterPrefab, position + new Vector3(Random.Range(-22f, 22f), 0, Random.Range(-12f, 12f)), Quaternion.identity).GetComponent<CharacterReference>().Set(character);
            }
        }
    }

    private void ChooseCultists()
    {
        for(int i = 0; i < CultistAmount; i++)
        {
            bool foundNonCultist = false;

            List<Character> characters = Global.City.GetPopulation();

            // Keeps drawing until it hits a non-cultist, so each pass adds exactly one new
            // cultist; CultistAmount must not exceed the population, or this loop never ends.
            do
            {
                foundNonCultist = true;
                int index = Random.Range(0, characters.Count);
                if(!(characters[index].IsCultist))
                {
                    characters[index].Cultite();
                }
                else
                {
                   foundNonCultist = false;
                }
            } while (!foundNonCultist);
        }
    }
}
