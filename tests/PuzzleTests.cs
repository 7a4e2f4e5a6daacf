/*
 * Drives the puzzle view by sending messages to its game object, in the same way the game's tools
 * do, and checks the part stock, slot contents, rotation, change notifications and what a
 * transmission publishes. Each test starts with Host.NewRun and gets its view from
 * Host.OpenPuzzle. Tests that transmit first save the scene and load Puzzle, then assert which
 * scene is active afterwards. Place and Stock are shared helpers: Place selects a slot before
 * sending the tool message so the part lands there, and Stock reads the five counts in a fixed
 * order.
 */
using Assets.Messages;
using Assets.Models;
using Assets.Services;
using Assets.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PuzzleTests
{
    /// <summary>
    /// Turns are applied as one Rotate per 45 degrees, so a rotation of 90 sends two and 0 sends
    /// none; a value that is not a multiple of 45, such as 10, rounds up to the next step.
    /// </summary>
    static void Place(PuzzleView puzzle, int slot, string tool, int rotation)
    {
        Host.Select(puzzle, slot);
        puzzle.gameObject.SendMessage(tool);
        for (int turned = 0; turned < rotation; turned += 45)
            puzzle.gameObject.SendMessage("Rotate");
    }

    /// <summary>
    /// The order is blue, red, yellow, two-way, three-way, which matches the arrays the tests
    /// compare against.
    /// </summary>
    static int[] Stock(PuzzleView puzzle)
    {
        return new[] { puzzle.BlueChangerCount.Value, puzzle.RedChangerCount.Value, puzzle.YellowChangerCount.Value,
            puzzle.TwoWaySplitterCount.Value, puzzle.ThreeWaySplitterCount.Value };
    }

    [Fact]
    public void PartsComeFromStockGoOnEmptySlotsTurnAndGoBack()
    {
        Host.NewRun();
        var puzzle = Host.OpenPuzzle();
        // A new run stocks two blue changers, two three-way splitters and one of each other part,
        // and each placement below uses one.
        Assert.Equal(new[] { 2, 1, 1, 1, 2 }, Stock(puzzle));
        Place(puzzle, 0, "AddBlueChanger", 0);
        Place(puzzle, 1, "AddRedChanger", 0);
        Place(puzzle, 2, "AddYellowChanger", 0);
        Place(puzzle, 4, "AddTwoWaySplitter", 0);
        Place(puzzle, 5, "AddThreeWaySplitter", 90);
        Assert.Equal(new[] { 1, 0, 0, 0, 1 }, Stock(puzzle));
        Assert.Equal("CB-0", puzzle.Slots[0].Text);
        // The text joins a part code with the angle, so "-90" shows that both Rotate messages
        // reached slot 5.
        Assert.Equal("3SPTB-90", puzzle.Slots[5].Text);
        var reported = new System.Collections.Generic.List<string>();
        // Slot 5 is still selected from the last Place, so this Rotate changes it, and the handler
        // expects the rotation field first, then the text, then the sprite.
        puzzle.Slots.ItemChanged += (slot, field) => reported.Add(field);
        puzzle.gameObject.SendMessage("Rotate");
        Assert.Equal(new[] { "Rotation", "Text", "Sprite" }, reported);

        Host.Select(puzzle, 5);
        // Removing a part clears its type and text and returns it to stock, which takes three-way
        // splitters from 1 back to 2.
        puzzle.gameObject.SendMessage("Remove");
        Assert.Equal(SlotPart.None, puzzle.Slots[5].Type);
        Assert.Equal(string.Empty, puzzle.Slots[5].Text);
        Assert.Equal(new[] { 1, 0, 0, 0, 2 }, Stock(puzzle));
    }

    [Fact]
    public void BuildRulesHoldTheStockSlotsAndTurns()
    {
        Host.NewRun();
        var puzzle = Host.OpenPuzzle();
        // With no slot selected, the add is refused and the blue count stays at 2.
        puzzle.gameObject.SendMessage("AddBlueChanger");
        Assert.Equal(2, puzzle.BlueChangerCount.Value);
        Place(puzzle, 0, "AddRedChanger", 0);
        // Red stock is empty after slot 0, so slot 1 stays empty; the blue add on the occupied
        // slot 0 neither replaces the red part nor spends blue stock.
        Place(puzzle, 1, "AddRedChanger", 0);
        Place(puzzle, 0, "AddBlueChanger", 0);
        Assert.Equal(SlotPart.None, puzzle.Slots[1].Type);
        Assert.Equal("red", puzzle.Slots[0].Color);
        Assert.Equal(new[] { 2, 0, 1, 1, 2 }, Stock(puzzle));

        Host.Select(puzzle, 0);
        // Seven 45-degree turns reach 315; the eighth, after Host.Select with false, wraps to 0
        // instead of 360, and the text follows.
        for (int turn = 0; turn < 7; turn++)
            puzzle.gameObject.SendMessage("Rotate");
        Assert.Equal(315, puzzle.Slots[0].Rotation);
        Host.Select(puzzle, 0, false);
        puzzle.gameObject.SendMessage("Rotate");
        Assert.Equal(0, puzzle.Slots[0].Rotation);
        Assert.Equal("CR-0", puzzle.Slots[0].Text);

        // Slots 21 and 3 hold the transmitter and receiver: Rotate and Remove leave both in place
        // and unturned.
        foreach (int fixedSlot in new[] { 21, 3 })
        {
            Host.Select(puzzle, fixedSlot);
            puzzle.gameObject.SendMessage("Rotate");
            puzzle.gameObject.SendMessage("Remove");
            Assert.Equal(0, puzzle.Slots[fixedSlot].Rotation);
        }
        Assert.Equal(SlotPart.Transmitter, puzzle.Slots[21].Type);
        Assert.Equal(SlotPart.Receiver, puzzle.Slots[3].Type);
    }

    [Fact]
    public void RightCircuitUnlocksTheCodeAndReturnsToTheSavedScene()
    {
        var manager = Host.NewRun();
        manager.SaveScene();
        SceneManager.LoadScene("Puzzle");
        LoadCircuitMessage sent = null;
        bool toolsOn = true;
        var listener = new GameObject("Listener");
        // This subscribes before the view exists so the message is captured; the second
        // subscription, made after opening, reads EnableTools at delivery time to show the tools
        // are off while the circuit loads.
        EventAggregator.Subscribe<LoadCircuitMessage>(listener, "LoadCircuit", message => sent = message);
        var puzzle = Host.OpenPuzzle();
        EventAggregator.Subscribe<LoadCircuitMessage>(listener, "LoadCircuit", message => toolsOn = puzzle.EnableTools.Value);
        // With a blue changer at slot 23 turned 90, the message lists three items, the third being
        // slot 23 itself at position (3,-4).
        Place(puzzle, 23, "AddBlueChanger", 90);
        puzzle.gameObject.SendMessage("Transmittion");

        Assert.False(toolsOn);
        Assert.Equal(3, sent.Items.Count);
        Assert.Equal(new Vector2(3, -4), sent.Items[2].Postion);
        Assert.Same(puzzle.Slots[23], sent.Items[2].Slot);
        // Success records the "puzzle" code and makes Lab the active scene.
        Assert.True(GameManager.containsCode("puzzle"));
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false, new int[0])]
    [InlineData(false, new[] { 23, 1, 90 })]
    [InlineData(true, new[] { 22, 3, 0, 23, 0, 90 })]
    [InlineData(false, new[] { 22, 0, 0, 23, 1, 90, 18, 2, 180, 17, 0, 270 })]
    public void CircuitSucceedsOnlyWhenTheReceiverGetsItsColour(bool solved, int[] parts)
    {
        var manager = Host.NewRun();
        manager.SaveScene();
        SceneManager.LoadScene("Puzzle");
        var puzzle = Host.OpenPuzzle();
        string[] tools = { "AddBlueChanger", "AddRedChanger", "AddYellowChanger", "AddTwoWaySplitter" };
        // Parts come in triples of slot, index into tools, and rotation; {22, 3, 0, 23, 0, 90}
        // puts a two-way splitter at 22 and a blue changer turned 90 at 23, the only layout
        // expected to succeed.
        for (int i = 0; i < parts.Length; i += 3)
            Place(puzzle, parts[i], tools[parts[i + 1]], parts[i + 2]);
        // This stays null unless a CircuitComplete message arrives, and since null never equals
        // false, failed layouts must still publish a message with Successed false.
        bool? succeeded = null;
        EventAggregator.Subscribe<CircuitCompleteMessage>(puzzle, "CircuitComplete", message => succeeded = message.Successed);
        puzzle.gameObject.SendMessage("Transmittion");

        Assert.Equal(solved, succeeded);
        Assert.Equal(solved, GameManager.containsCode("puzzle"));
        Assert.Equal(solved ? "Lab" : "Puzzle", SceneManager.GetActiveScene().name);
        // After a failure the view stays in Puzzle with its tools re-enabled and the first content
        // view shown.
        if (!solved)
        {
            Assert.True(puzzle.EnableTools.Value);
            Assert.Equal(0, puzzle.ContentViewSwitcher.ShownIndex);
        }
    }
}
