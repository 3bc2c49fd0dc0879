/*
 * Drives the game through the Host's typed commands and checks scene changes, dealing, card
 * selection, matching and level flow. xUnit makes a new instance for each test, so each one starts
 * with no PlayerPrefs file and an empty captured console, then builds its scene with Host.Start.
 * The tests read the captured output for the "scene" and "sound" lines. Spot, Click and Pick turn
 * a card into a screen point that the raycast resolves to that card alone, and deal more cards
 * when none fits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        // With the file gone, every key reads 0, so "first" looks like a first launch.
        File.Delete("PlayerPrefs.txt");
        // Sends the engine's "scene …" and the audio stub's "sound …" lines into output, which the
        // assertions count.
        Console.SetOut(output);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static Transform Board => GameObject.Find("SpawnEngine").transform;
    /// <summary>
    /// Objects keeps only live objects, so destroyed or inactive cards drop out of this list.
    /// </summary>
    static GameObject[] Cards => Engine.Objects.Where(o => o.transform.parent == Board).ToArray();
    static ClickEngine Clicker => GameObject.Find("ClickEngine").GetComponent<ClickEngine>();
    /// <summary>
    /// Gray is how a selected card shows; the select test asserts it together with isChecked.
    /// </summary>
    static bool Held(GameObject card) => card.GetComponent<SpriteRenderer>().color.Equals(Color.gray);

    // A point where a click hits this card and no other, if there is one.
    static Vector2? Spot(GameObject card)
    {
        var p = card.transform.position;
        // Tries a 5×5 grid: x offsets from -0.28 to 0.28 and y offsets from -0.4 to 0.4, so i = 0
        // gives (-0.28, -0.4). Every point lies inside the card's own 0.6 × 0.9 box, but a card
        // with a lower z covering all 25 points leaves none.
        for (int i = 0; i < 25; i++)
        {
            var point = new Vector2(p.x + (i % 5 - 2) * 0.14f, p.y + (i / 5 - 2) * 0.2f);
            if (Physics2D.Raycast(point, Vector2.zero).collider?.gameObject == card)
                return point;
        }
        return null;
    }

    static void Click(GameObject card)
    {
        // Throws when no spot exists; callers pass only cards already tested with Spot or returned
        // by Pick.
        var point = Spot(card).Value;
        // Invariant formatting keeps a '.' decimal point, which Host.Number parses with the
        // invariant culture.
        Host.Do(FormattableString.Invariant($"click {point.x} {point.y}"));
    }

    // A free card of that value that a click can reach, dealing more (the spawn button) until there is one.
    static GameObject Pick(int value)
    {
        // Checks ten times and deals 25 more after each miss; the tenth deal comes just before the
        // throw.
        for (int deal = 0; deal < 10; deal++, Host.Do("spawn"))
        {
            var card = Cards.FirstOrDefault(c => c.tag == value.ToString() && !Held(c) && Spot(c) != null);
            if (card != null)
                return card;
        }
        throw new InvalidOperationException("no card " + value);
    }

    // Takes every card off the board but two that match, then matches them.
    static void MatchTheLastPair()
    {
        // A "0" pairs with any other card; otherwise the two values sum to 12, e.g. 5 and 7.
        var pair = (from a in Cards from b in Cards
                    where a != b && (a.tag == "0" || int.Parse(a.tag) + int.Parse(b.tag) == 12)
                    select new[] { a, b }).First();
        foreach (var card in Cards.Except(pair))
            UnityEngine.Object.Destroy(card);
        // Destroy only marks cards, so this frame removes them before the two clicks.
        Engine.Frame();
        Click(pair[0]);
        Click(pair[1]);
    }

    [Fact]
    public void FirstLaunchShowsTheTutorialAndALaunchAfterItTheGame()
    {
        Host.Start("Launch");
        Assert.Equal("Tuto", Scene);
        PlayerPrefs.SetInt("first", 4);
        Host.Start("Launch");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void TutorialClickShowsDooStoresFirstAndOpensTheGameThreeSecondsLater()
    {
        Host.Start("Tuto");
        // The tutorial object's 1000 × 1000 box at the origin holds (2, -3).
        Host.Do("click 2 -3");
        Assert.NotNull(GameObject.Find("doo"));
        Assert.Equal(4, PlayerPrefs.GetInt("first"));
        // At 60 frames a second, 2.9 s is 174 frames and the next 0.1 s adds 6, which reaches 3 s;
        // a scene load only happens at the end of a frame.
        Host.Do("wait 2.9");
        Assert.Equal("Tuto", Scene);
        Host.Do("wait 0.1");
        Assert.Equal("SampleScene", Scene);
    }

    [Theory]
    [InlineData("SampleScene", 80)]
    [InlineData("Challenge1", 25)]
    public void BoardsDealRandomCardsUnderSpawnEngineAndSpawnDeals25More(string scene, int dealt)
    {
        Host.Start(scene);
        Assert.Equal(dealt, Cards.Length);
        Assert.True(Cards.Select(c => c.tag).Distinct().Count() > 1);
        Assert.All(Cards, card =>
        {
            var p = card.transform.position;
            Assert.InRange(int.Parse(card.tag), 0, 11);
            Assert.InRange(p.x, -1.85f, 1.85f);
            Assert.InRange(p.y, -2.8f, 3.8f);
            Assert.InRange(p.z, -2f, 2f);
        });
        Host.Do("spawn");
        Assert.Equal(dealt + 25, Cards.Length);
    }

    [Fact]
    public void ClickSelectsACardAClickOnItFreesItAndEveryClickSounds()
    {
        Host.Start("SampleScene");
        var card = Cards.First(c => Spot(c) != null);
        Click(card);
        Assert.True(Held(card) && card.GetComponent<DownEngine>().isChecked);
        Assert.True(Clicker.card1 == card);
        Click(card);
        Assert.False(Held(card) || card.GetComponent<DownEngine>().isChecked);
        Assert.True(Clicker.card1 == null);
        Host.Do("click 50 50");
        Assert.True(Clicker.card1 == null);
        // One impact sound for each of the three clicks, including the click at (50, 50) that hits
        // nothing.
        Assert.Equal(3, output.ToString().Split("sound impact").Length - 1);
    }

    [Theory]
    [InlineData(true, 5, 7)]
    [InlineData(true, 0, 11)]
    [InlineData(false, 7, 8)]
    [InlineData(true, 3, 4, 5)]
    [InlineData(true, 5, 4, 0)]
    [InlineData(false, 2, 3, 4)]
    public void CardsThatMake12OrHoldA0FlyOffAndOthersAreFreed(bool match, params int[] values)
    {
        Host.Start("SampleScene");
        var picked = new List<GameObject>();
        foreach (var value in values)
        {
            // Earlier picks must still be held, so no result comes until the last card of the
            // group is clicked.
            Assert.All(picked, card => Assert.True(Held(card)));
            picked.Add(Pick(value));
            Click(picked[^1]);
        }
        int left = Cards.Length;
        float y = picked[0].transform.position.y;
        Host.Do("wait 0.5");
        if (match)
        {
            Assert.Contains("sound good", output.ToString());
            Assert.Equal(y + 30, picked[0].transform.position.y, 3);
            Host.Do("wait 0.2");
            // The Object == operator makes destroyed cards equal null.
            Assert.All(picked, card => Assert.True(card == null));
            Assert.Equal(left - values.Length, Cards.Length);
        }
        else
        {
            Assert.All(picked, card => Assert.False(Held(card) || card.GetComponent<DownEngine>().isChecked));
            Assert.True(Clicker.card1 == null && Clicker.card2 == null && Clicker.card3 == null);
            Assert.Equal(left, Cards.Length);
        }
    }

    [Fact]
    public void ACardPickedWhileAPairFliesOffStays()
    {
        Host.Start("SampleScene");
        Click(Pick(5));
        Click(Pick(7));
        Click(Pick(1));
        var card = Pick(2);
        Click(card);
        Host.Do("wait 1");
        Assert.True(card != null);
    }

    [Fact]
    public void AMatchThatEmptiesTheBoardLevelsUpAndDealsAFreshOne()
    {
        Host.Start("SampleScene");
        MatchTheLastPair();
        Host.Do("wait 1.5");
        Assert.NotNull(GameObject.Find("levelUpText"));
        Host.Do("wait 2");
        Assert.Null(GameObject.Find("levelUpText"));
        Assert.NotNull(GameObject.Find("goText"));
        // Step by step, 3.5 s, 5.5 s, 6.35 s and then 6.45 s after the match, with the fresh deal
        // coming between the last two.
        Host.Do("wait 2.85");
        Assert.Null(GameObject.Find("goText"));
        Assert.Empty(Cards);
        Host.Do("wait 0.1");
        Assert.Equal(80, Cards.Length);
    }

    [Fact]
    public void RestartReloadsTheSceneAtOnce()
    {
        Host.Start("SampleScene");
        var card = Cards.First(c => Spot(c) != null);
        Click(card);
        Host.Do("restart");
        Assert.True(card == null);
        Assert.True(Clicker.card1 == null);
        Assert.Equal(80, Cards.Length);
    }

    [Fact]
    public void ClearingAChallengeLoadsTheNextOneBeforeTheLevelUp()
    {
        Host.Start("Challenge1");
        for (int n = 1; n <= 4; n++)
        {
            Host.Do("wait 1");
            Assert.Equal("Challenge" + n, Scene);
            MatchTheLastPair();
            Host.Do("wait 1");
            Assert.Equal("Challenge" + (n + 1), Scene);
            // Each cleared challenge loads the next scene without showing the level-up text.
            Assert.Null(GameObject.Find("levelUpText"));
        }
    }
}
