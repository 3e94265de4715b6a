/*
 * Builds random townspeople. GenerateCharacter picks the gender first and passes it to
 * GenerateName, then fills in the job, stats and a random color that CharacterReference later
 * paints on the character's model. IsCultist and RevealedStats start false and are only ever set
 * to true, by Cultite and RevealStats, so a character never goes back to being hidden or loyal.
 */
using UnityEngine;

public class Character
{
    public string Name {get; private set;}
    public Gender Gender {get; private set;}
    public Job Job {get; private set;}
    public Stats Stats {get; private set;}
    public bool RevealedStats {get; private set;}
    public bool IsCultist {get; private set;}
    public bool IsInvestigator {get; private set;}
    public Color CharacterColor {get; private set;}

    public static Character GenerateCharacter()
    {
        // Unity's integer Random.Range excludes its upper bound, so this cast only ever yields
        // Gender values 0 or 1.
        Character newCharacter = new Character()
        {
            Gender = (Gender)Random.Range(0, 2),
        };
        newCharacter.Name = GenerateName(newCharacter.Gender);
        // The range covers every declared Job name, so a new Job member becomes eligible with no
        // change here, provided Job values run 0..n-1 without gaps.
        newCharacter.Job =(Job)Random.Range(0, System.Enum.GetNames(typeof(Job)).Length);
        newCharacter.Stats = Stats.GenerateRandomStats();
        // The float Random.Range includes both ends, so each channel lies in 0..1 and alpha keeps
        // Color's default of 1.
        newCharacter.CharacterColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        return(newCharacter);
    }

    public void Cultite()
    {
        IsCultist = true;
    }

    public void RevealStats()
    {
        RevealedStats = true;
    }

    public static string GenerateName(Gender gender)
    {
        string[] mNames = {"Джеймс", "Джон", "Роберт", "Уильям", "Чарльз", "Джордж", "Джозеф", "Ричард", "Эдвард", "Дональд", "Томас", "Фрэнк", "Гарольд", "Пол", "Рэймонд", "Уолтер", "Джек", "Генри", "Кеннет", "Артур", "Альберт", "Гарри", "Ральф", "Дэвид", "Говард", "Луис", "Кларенс", "Карл", "Вилли", "Рой"};
        string[] fNames = {"Мэри", "Дороти", "Хелен", "Бетти", "Маргарет", "Рут", "Вирджиния", "Дорис", "Милдред", "Фрэнсис", "Элизабет", "Эвелин", "Анна", "Мари", "Элис", "Джин", "Ширли", "Барбара", "Ирен", "Марджори", "Флоренс", "Лоис", "Марта", "Роуз", "Лилиан", "Луиза", "Кэтрин", "Руби", "Элеонор", "Патриция"};
        string[] startSurnames = {"Голд", "Сильвер", "Блэк", "Уайт", "Грин", "Браун", "Ред", "Блю", "Грей", "Лонг", "Шорт", "Янг", "Олд", "Нью", "Ист", "Уэст", "Норт", "Саут", "Эш", "Оук", "Элм", "Торн", "Роуз", "Хо", "Кингс", "Квинс", "Чёрч", "Стоун", "Уотер", "Андер", "Овер", "Уинтер", "Саммер", "Спринг", "Лок", "Харт", "Уин", "Мар", "Уор", "Бан", "Лэнг", "Стэн", "Уит", "Уит", "Мид", "Пен", "Шер", "Мор", "Клэй", "Дан"};
        string[] endSurnames = {"сон", "сен", "ман", "ер", "стер", "форд", "ли", "тон", "филд", "уорт", "вуд", "уэлл", "стоун", "бери", "бург", "бёрн", "мор", "ланд", "райт", "брук", "бридж", "шир", "лейк", "монт", "вилль", "суорт", "котт", "дейл", "ридж", "мир"};

        // Only Female takes the female list; every other Gender value falls through to the male
        // names below.
        switch(gender)
        {
            case Gender.Female:
                // The surname is a coin flip: either one start part alone, or a start part joined
                // to an ending.
                return(fNames[Random.Range(0, fNames.Length)] + " " + (Random.Range(0, 2) == 0 ? startSurnames[Random.Range(0, startSurnames.Length)] : startSurnames[Random.Range(0, startSurnames.Length)] + endSurnames[Random.Range(0, endSurnames.Length)]));
        }
        return(mNames[Random.Range(0, mNames.Length)] + " " + (Random.Range(0, 2) == 0 ? startSurnames[Random.Range(0, startSurnames.Length)] : startSurnames[Random.Range(0, startSurnames.Length)] + endSurnames[Random.Range(0, endSurnames.Length)]));
    }
}
