/*
 * Tests the city-scene hover box, the task buttons and a dropdown sample by stepping frames with
 * Host.Frame and setting Input.mousePosition by hand. The constructor builds the scene, moves the
 * first CharacterReference to (0, 0, 20) and puts the pointer over it, so each test starts with
 * the pointer on that figure.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    RectTransform viewBox = Program.CityScene();
    CharacterReference figure;

    public UiTests()
    {
        Host.Frame();
        // Set apart from the other figures, so that none stands in front of it.
        figure = Host.All<CharacterReference>()[0];
        figure.transform.position = new Vector3(0, 0, 20);
        // Converts the figure's world position to screen coordinates, so the pointer lies over it
        // on the next frame.
        Input.mousePosition = Camera.main.WorldToScreenPoint(figure.transform.position);
    }

    [Fact]
    public void PointingAtAFigureShowsItsResidentAndNothingHidesTheBox()
    {
        Host.Frame();

        Character character = figure.Character;
        Assert.True(viewBox.gameObject.activeSelf);
        // Comparing the formatted strings ignores float differences below the printed precision.
        Assert.Equal(Input.mousePosition.ToString(), viewBox.position.ToString());
        // Expected texts in child order: name, job, then one stats block with health and sanity as
        // current/max pairs.
        Assert.Equal(new[] { character.Name, character.Job.ToString(),
            "Здоровье: " + character.Stats.Health.x + "/" + character.Stats.Health.y + "\nРассудок: " + character.Stats.Sanity.x + "/" + character.Stats.Sanity.y
            + "\nЖестокость: " + character.Stats.Cruelty + "\nИнтрига: " + character.Stats.Intrigue + "\nОбаяние: " + character.Stats.Charm },
            Host.All<TMP_Text>(viewBox.gameObject).Select(t => t.text));

        // A point near the screen corner is away from the figure, so the box must hide.
        Input.mousePosition = new Vector3(5, 5, 0);
        Host.Frame();
        Assert.False(viewBox.gameObject.activeSelf);
    }

    [Fact]
    public void AFigureOutsideTheMaskIsNotShown()
    {
        // On layer 0 the figure is expected to be ignored, so the box stays hidden even with the
        // pointer on it.
        figure.gameObject.layer = 0;
        Host.Frame();

        Assert.False(viewBox.gameObject.activeSelf);
    }

    [Fact]
    public void PressingATaskButtonMakesOnlyItGreen()
    {
        CharacterActionUIReference panel = Host.All<CharacterActionUIReference>()[0];
        panel.PressButton(5);
        panel.PressButton(2);

        // Eleven buttons are expected; pressing 5 first checks that a later press turns the
        // earlier button back to white.
        Assert.Equal(Enumerable.Range(0, 11).Select(i => i == 2 ? Color.green : Color.white), Host.All<Button>(panel.gameObject).Select(b => b.colors.normalColor));
    }

    [Fact]
    public void TheDropdownSampleShowsBothValuesOrTheError()
    {
        DropdownSample sample = Program.DropdownSample();
        TMP_Dropdown[] dropdowns = Host.All<TMP_Dropdown>(sample.gameObject).ToArray();
        TMP_Text text = Host.All<TMP_Text>(sample.gameObject).Single();

        // With nothing chosen yet, the click reports the error.
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);

        dropdowns[0].value = 3;
        dropdowns[1].value = 0;
        sample.OnButtonClick();
        // The two values are joined with " - ", first dropdown first.
        Assert.Equal("Selected values:\n3 - 0", text.text);
    }
}
