/*
 * A city section with a random numbered name, its residents, and lists of infos and rumors that
 * gathering tasks reveal.
 */
using System.Collections.Generic;
using UnityEngine;

public class District
{
    public string Name { get; private set; }
    public List<Character> Population {get; private set;}
    public List<GameInfo> Infos {get; private set;}
    public List<GameRumor> Rumors {get; private set;}

    public District()
    {
        Name = CreateDistrictName();
        Population = new List<Character>();
        Infos = new List<GameInfo>();
        Rumors = new List<GameRumor>();
    }

    public string CreateDistrictName()
    {
        string fullName;
        // The number is 0..9999, so two districts can end up with the same name.
        fullName = "Район " + Random.Range(0, 10000);
        return(fullName);
    }
}
