using Assets.Models;
using Assets.Services;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Every door made here sends 5 and receives 6, is set locked before Start and takes the codes
    /// as its activation key, an empty array when none are passed.
    /// </summary>
    static DoorScript Door(string scene, params string[] codes)
    {
        var door = new GameObject("Door").AddComponent<DoorScript>();
        door.scene = scene;
        door.locked = true;
        door.activationKey = codes;
        door.sendID = 5;
        door.recieveID = 6;
        door.gameObject.SendMessage("Start");
        return door;
    }

    [Fact]
    public void OneManagerKeepsCodesIdsAndSavedScene()
    {
        var manager = Host.NewRun();
        // Override is held from the start of a run with no UnlockCode call, and TheLastID reads -1
        // until ThroughTheDoor records an id.
        Assert.True(GameManager.containsCode("Override"));
        manager.UnlockCode("puzzle");
        Assert.True(GameManager.containsCode("puzzle"));
        Assert.False(GameManager.containsCode("exit"));
        Assert.Equal(-1, manager.TheLastID());
        manager.ThroughTheDoor(3);
        Assert.Equal(3, manager.TheLastID());
        manager.ClearID();
        Assert.Equal(-1, manager.TheLastID());

        manager.SaveScene();
        SceneManager.LoadScene("Puzzle");
        // A second manager made after a scene load is expected to remove itself in Awake, while
        // the first stays the instance with its codes.
        var copy = new GameObject("GameManager").AddComponent<GameManager>();
        copy.gameObject.SendMessage("Awake");
        // Here == is the engine's overload, which is true for a destroyed object; Assert.Null
        // would see the live reference and fail.
        Assert.True(copy == null);
        Assert.Same(manager, GameManager.instance);
        Assert.True(GameManager.containsCode("puzzle"));
        // goBack is expected to return to the scene saved by SaveScene, which was Lab.
        manager.goBack();
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeOrTheLastSceneLeavesForTheMainMenu()
    {
        var manager = Host.NewRun();
        manager.gameObject.SendMessage("Update");
        Assert.Same(manager, GameManager.instance);
        // Escape stays held after this test; the next NewRun clears keysHeld.
        Input.keysHeld.Add(KeyCode.Escape);
        manager.gameObject.SendMessage("Update");
        Assert.Null(GameManager.instance);
        Assert.True(manager == null);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);

        manager = Host.NewRun();
        new GameObject("Transition").AddComponent<TransitionLastScene>().gameObject.SendMessage("Start");
        Assert.Null(GameManager.instance);
        Assert.True(manager == null);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OpenDoorTakesThePlayerToItsScene()
    {
        var manager = Host.NewRun();
        manager.UnlockCode("puzzle");
        // Both codes are held, puzzle from UnlockCode and Override from the start, so the door is
        // expected to be open after Start; Submit then records its sendID, 5.
        var door = Door("Exit", "puzzle", "Override");
        Assert.False(door.locked);
        door.gameObject.SendMessage("OnTriggerEnter", Host.Player(0, 0, 0));
        Host.Press("Submit", door);
        Assert.Equal("Exit", SceneManager.GetActiveScene().name);
        Assert.Equal(5, manager.TheLastID());
        manager.goBack();
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
        Assert.False(Door("Exit").locked);
    }

    [Fact]
    public void DoorStaysShutWhenLockedOrThePlayerIsOutside()
    {
        Host.NewRun();
        var player = Host.Player(0, 0, 0);
        // In this run puzzle was never unlocked, so this door stays locked.
        var locked = Door("Exit", "Override", "puzzle");
        Assert.True(locked.locked);
        locked.gameObject.SendMessage("OnTriggerEnter", player);
        Host.Press("Submit", locked);
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);

        var open = Door("Exit");
        // The crate's object keeps the default tag "Untagged", so it must not count as the player.
        open.gameObject.SendMessage("OnTriggerEnter", new GameObject("Crate").AddComponent<Collider>());
        Host.Press("Submit", open);
        open.gameObject.SendMessage("OnTriggerEnter", player);
        open.gameObject.SendMessage("OnTriggerExit", player);
        Host.Press("Submit", open);
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
        Assert.Equal(-1, GameManager.instance.TheLastID());
    }

    [Fact]
    public void ArrivalMovesThePlayerToTheDoorOrTerminalAndClearsTheId()
    {
        var manager = Host.NewRun();
        var player = Host.Player(1, 1, -2);
        // Only the door whose recieveID matches the recorded 6 is expected to move the player; the
        // player keeps its z of -2, and arrival resets the id to -1.
        manager.ThroughTheDoor(6);
        var door = new GameObject("Door").AddComponent<DoorScript>();
        door.recieveID = 7;
        door.transform.position = new Vector3(9, 9, 0);
        door.gameObject.SendMessage("Start");
        Assert.Equal(1, player.transform.position.x);
        door = new GameObject("Door").AddComponent<DoorScript>();
        door.recieveID = 6;
        door.transform.position = new Vector3(4, 3, 0);
        door.gameObject.SendMessage("Start");
        Assert.Equal(new Vector3(4, 3, -2), player.transform.position);
        Assert.Equal(-1, manager.TheLastID());

        manager.ThroughTheDoor(2);
        var terminal = new GameObject("Terminal").AddComponent<TerminalScript>();
        terminal.recieveID = 2;
        terminal.transform.position = new Vector3(-5, 6, 0);
        terminal.gameObject.SendMessage("Start");
        Assert.Equal(new Vector3(-5, 6, -2), player.transform.position);
        Assert.Equal(-1, manager.TheLastID());
    }

    [Fact]
    public void TerminalOpensItsPuzzleUntilItsCodeIsHeld()
    {
        var manager = Host.NewRun();
        var player = Host.Player(0, 0, 0);
        var terminal = new GameObject("Terminal").AddComponent<TerminalScript>();
        terminal.scene = "Puzzle";
        terminal.activationKey = "puzzle";
        terminal.sendID = 8;
        terminal.gameObject.SendMessage("Start");
        // The terminal's code, puzzle, is not held yet, so the terminal is expected to be
        // unlocked.
        Assert.False(terminal.locked);
        terminal.gameObject.SendMessage("OnTriggerEnter", player);
        Host.Press("Submit", terminal);
        Assert.Equal("Puzzle", SceneManager.GetActiveScene().name);
        Assert.Equal(8, manager.TheLastID());
        manager.goBack();
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);

        manager.UnlockCode("puzzle");
        terminal = new GameObject("Terminal").AddComponent<TerminalScript>();
        terminal.scene = "Puzzle";
        terminal.activationKey = "puzzle";
        terminal.gameObject.SendMessage("Start");
        // Once puzzle is held the terminal is expected to be locked, and Submit leaves the scene
        // unchanged.
        Assert.True(terminal.locked);
        terminal.gameObject.SendMessage("OnTriggerEnter", Host.Player(0, 0, 0));
        Host.Press("Submit", terminal);
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OrbShowsItsTypeFliesFromItsCannonAndReportsItsRemoval()
    {
        Host.NewRun();
        var node = new GameObject("Node").AddComponent<Node>();
        node.cannons = new[] { new GameObject("Cannon 0"), new GameObject("Cannon 1") };
        node.cannons[1].transform.position = new Vector3(2, 3, 0);
        node.cannons[1].transform.rotation = Quaternion.Euler(0, 0, 90);
        var renderer = new GameObject("Orb").AddComponent<SpriteRenderer>();
        renderer.gameObject.AddComponent<Rigidbody2D>();
        var orb = renderer.gameObject.AddComponent<Energy>();
        // The asserts tie the sprites to types: fire 0, water 1, electric 2, with setType swapping
        // the renderer's sprite.
        orb.orbs = new[] { new Sprite(), new Sprite(), new Sprite() };
        orb.type = Energy.Type.electric;
        orb.movespeed = 4;
        node.fire(orb.gameObject, 1);
        orb.gameObject.SendMessage("OnEnable");
        Assert.Same(orb.orbs[2], renderer.sprite);
        orb.setType(Energy.Type.fire);
        Assert.Same(orb.orbs[0], renderer.sprite);
        orb.setType(Energy.Type.water);
        Assert.Same(orb.orbs[1], renderer.sprite);

        // The asserts expect the orb to leave cannon 1 at (2, 3) and travel movespeed × deltaTime
        // = 4 × 0.5 = 2 units along that cannon's right, (0, 1), ending at (2, 5); precision 4
        // allows for the rounding of cos 90°.
        Time.deltaTime = 0.5f;
        orb.gameObject.SendMessage("Update");
        Assert.Equal(2, orb.transform.position.x, 4);
        Assert.Equal(5, orb.transform.position.y, 4);

        GameObject removed = null;
        // node is the subscriber, so the handler runs only while node is not destroyed; removed
        // captures the message's Model.
        EventAggregator.Subscribe<RemoveMsg>(node, "RmvMsg", message => removed = message.Model);
        orb.killSelf();
        Assert.Same(orb.gameObject, removed);
        Assert.True(orb.gameObject == null);
    }

    [Fact]
    public void CreditEntriesAreHeadingsOrItems()
    {
        // Each factory keeps the text as given and sets Type to its own name.
        Assert.Equal("Heading", CreditItem.Heading("Art").Type);
        Assert.Equal("Art", CreditItem.Heading("Art").Text);
        Assert.Equal("Item", CreditItem.Item("Ann").Type);
        Assert.Equal("Ann", CreditItem.Item("Ann").Text);
    }
}
