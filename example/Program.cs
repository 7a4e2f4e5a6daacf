// One run through the game, with this program doing the engine's part: it builds each scene's
// objects, sets the player's input and calls the lifecycle methods by name, as Unity does.
using System;
using Assets.Models;
using Assets.Services;
using Assets.Views;
using MarkLight.Views.UI;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// SendMessage goes to the component's whole GameObject, so every component on it that has the
/// method runs, in the order they were added: Call("Update", spineboy) also updates the model,
/// input and crosshair scripts attached to that object.
/// </summary>
static class Program
{
    static void Call(string method, params Component[] components)
    {
        foreach (Component component in components)
            component.gameObject.SendMessage(method);
    }

    /// <summary>
    /// The button counts as pressed for this one Update only; clearing it afterwards keeps
    /// GetButtonDown false in later frames, as a press lasts a single frame.
    /// </summary>
    static void Press(string button, params Component[] components)
    {
        Input.buttonsDown.Add(button);
        Call("Update", components);
        Input.buttonsDown.Clear();
    }

    static void Print(string step)
    {
        Console.WriteLine(step + " -> scene " + SceneManager.GetActiveScene().name);
    }

    // The Lab scene: the player, a terminal to the puzzle and a door locked by its code.
    static (PlayerIdentifier, TerminalScript, DoorScript) LoadLab()
    {
        // Loading destroys every object not kept by DontDestroyOnLoad, so each call builds a new
        // player, terminal and door, and those from an earlier call compare equal to null.
        SceneManager.LoadScene("Lab");
        var player = new GameObject("Player") { tag = "Player" }.AddComponent<PlayerIdentifier>();
        player.gameObject.AddComponent<Collider>();
        player.transform.position = new Vector3(0, 0, -1);
        var terminal = new GameObject("Terminal").AddComponent<TerminalScript>();
        terminal.transform.position = new Vector3(4, 2, 0);
        terminal.scene = "Puzzle";
        terminal.activationKey = "puzzle";
        terminal.sendID = terminal.recieveID = 1;
        var door = new GameObject("Door").AddComponent<DoorScript>();
        door.transform.position = new Vector3(8, 0, 0);
        door.scene = "Exit";
        door.locked = true;
        door.activationKey = new[] { "puzzle" };
        door.sendID = door.recieveID = 2;
        Call("Start", terminal, door);
        Console.WriteLine("Lab: player at " + player.transform.position + ", terminal locked " + terminal.locked + ", door locked " + door.locked);
        return (player, terminal, door);
    }

    static void Main()
    {
        // The scene is loaded before the manager exists, so this load cannot remove it; the loads
        // in LoadLab spare it only if it has been kept by DontDestroyOnLoad.
        SceneManager.LoadScene("Lab");
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        Call("Awake", manager);

        var (player, terminal, door) = LoadLab();
        // The player's Collider is passed as the one argument, since SendMessage hands its value
        // only to a method that takes a parameter.
        terminal.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Press("Submit", terminal);
        Print("Submit at the terminal");

        var puzzle = new GameObject("Puzzle").AddComponent<PuzzleView>();
        puzzle.ContentViewSwitcher = new GameObject("Switcher").AddComponent<ViewSwitcher>();
        puzzle.SlotList = new GameObject("SlotList").AddComponent<List>();
        puzzle.Initialize();
        // Items is set after Initialize because slot 23 is read next; the setter lays one list
        // item per slot on a grid as wide as the square root of the count, rounded up.
        puzzle.SlotList.Items = puzzle.Slots;
        puzzle.SlotSelected(new ItemSelectionActionData { Item = puzzle.Slots[23], IsSelected = true });
        puzzle.gameObject.SendMessage("AddBlueChanger");
        puzzle.gameObject.SendMessage("Rotate");
        puzzle.gameObject.SendMessage("Rotate");
        Console.WriteLine("Puzzle: slot 23 is " + puzzle.Slots[23].Text + ", blue changers left " + puzzle.BlueChangerCount.Value);
        puzzle.gameObject.SendMessage("Transmittion");
        Print("Transmittion: \"puzzle\" unlocked " + GameManager.containsCode("puzzle"));

        (player, terminal, door) = LoadLab();
        door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Press("Submit", door);
        Print("Submit at the door");

        var node = new GameObject("Node").AddComponent<Node>();
        node.cannons = new[] { new GameObject("Cannon") };
        node.cannons[0].transform.position = new Vector3(1, 1, 0);
        // A 90° turn about z makes the cannon's Transform.right (cos 90°, sin 90°, 0), about (0,
        // 1, 0), so it points up.
        node.cannons[0].transform.rotation = Quaternion.Euler(0, 0, 90);
        var orb = new GameObject("Orb").AddComponent<SpriteRenderer>();
        orb.gameObject.AddComponent<Rigidbody2D>();
        var energy = orb.gameObject.AddComponent<Energy>();
        energy.orbs = new[] { new Sprite { name = "fire" }, new Sprite { name = "water" }, new Sprite { name = "electric" } };
        energy.type = Energy.Type.water;
        energy.movespeed = 2;
        node.fire(orb.gameObject, 0);
        Call("OnEnable", energy);
        Time.deltaTime = 0.5f;
        Call("Update", energy);
        Console.WriteLine("Orb: sprite " + orb.sprite.name + ", at " + orb.transform.position + " after one frame");
        // The subscription is made before killSelf so its handler is in place; Publish drops
        // subscribers that are destroyed Unity objects, so this handler runs only while node
        // lives.
        EventAggregator.Subscribe<RemoveMsg>(node, "RmvMsg", message => Console.WriteLine("RmvMsg seen for " + message.Model.name));
        energy.killSelf();

        var spineboy = new GameObject("Spineboy").AddComponent<SkeletonAnimation>();
        spineboy.transform.position = new Vector3(3, 1, 0);
        var model = spineboy.gameObject.AddComponent<SpineboyBeginnerModel>();
        spineboy.gameObject.AddComponent<SpineboyBeginnerInput>();
        var crosshair = spineboy.gameObject.AddComponent<SpineboyTargetController>();
        crosshair.boneName = "crosshair";
        // The follow script and the Camera share one object; ScreenToWorldPoint here adds the
        // mouse position to that object's position, so the crosshair's world point moves wherever
        // LateUpdate puts the camera.
        var follow = new GameObject("Camera").AddComponent<ConstrainedCamera>();
        crosshair.camera = follow.gameObject.AddComponent<Camera>();
        follow.target = spineboy.transform;
        follow.offset = new Vector3(0, 0, -10);
        follow.min = new Vector3(-2, -1, -10);
        follow.max = new Vector3(2, 1, -10);
        Call("OnValidate", spineboy);
        Call("Start", spineboy);
        // These stay set for all five frames: GetAxisRaw gives 1 for Horizontal and GetButton true
        // for Fire1, while Jump is down in the first frame only.
        Input.axes["Horizontal"] = 1;
        Input.buttonsHeld.Add("Fire1");
        Input.mousePosition = new Vector3(5, 2, 0);
        Time.deltaTime = 0.1f;
        // Time.time starts at 0 and is advanced before each frame, so the frames run at 0.1
        // through 0.5. With the model's shootInterval of 0.12, shots tried every frame land at
        // 0.1, 0.3 and 0.5 only; a jump begun at 0.1 lasts until 1.1, past the loop.
        for (int frame = 0; frame < 5; frame++)
        {
            Time.time += Time.deltaTime;
            if (frame == 0)
                Press("Jump", spineboy);
            else
                Call("Update", spineboy);
            Call("LateUpdate", follow);
        }
        Console.WriteLine("Spineboy: " + model.state + (model.facingLeft ? " facing left" : " facing right") + ", shots fired " + model.shotsFired);
        // FindBone makes the bone on its first look-up, so a bone nothing has set reads (0, 0).
        var bone = spineboy.Skeleton.FindBone("crosshair");
        Console.WriteLine("Camera at " + follow.transform.position + ", crosshair bone at (" + bone.X + ", " + bone.Y + ")");

        // Escape is held rather than pressed and is never cleared, as this is the run's last
        // frame.
        Input.keysHeld.Add(KeyCode.Escape);
        Call("Update", manager);
        Print("Escape: manager cleared " + (GameManager.instance == null));
    }
}
