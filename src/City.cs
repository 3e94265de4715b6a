/*
 * Holds the districts and scatters generated characters among them at construction. GetCultists
 * and GetPopulation flatten the district lists into a fresh list, in district order, on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

public class City
{
    public string Name { get; private set; }
    public List<District> Districts {get; private set;}

    public City(int districtAmount, int populationAmount)
    {
        Districts = new List<District>();
        for(int i = 0; i < districtAmount; i++)
        {
            Districts.Add(new District());
        }

        for(int i = 0; i < populationAmount; i++)
        {
            Character character = Character.GenerateCharacter();
            // Each character goes to a uniformly random district, so district sizes vary; with
            // zero districts and a positive population this index fails.
            Districts[Random.Range(0, districtAmount)].Population.Add(character);
        }
    }

    public List<Character> GetCultists()
    {
        List<Character> cultists = new List<Character>();
        foreach(District district in Districts)
        {
            foreach(Character character in district.Population)
            {
                // Only characters still listed in some district count, so anyone removed from
                // every district is no longer reported.
                if(character.IsCultist)
                {
                    cultists.Add(character);
                }
            }
        }
        return(cultists);
    }

        public List<Character> GetPopulation()
    {
        List<Character> population = new List<Character>();
        foreach(District district in Districts)
        {
            foreach(Character character in district.Population)
            {
                population.Add(character);
            }
        }
        return(population);
    }
}
