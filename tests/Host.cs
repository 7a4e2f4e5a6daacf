using Assets.Views;
using MarkLight.Views.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests, as the example does: a fresh run in scene "Lab",
/// objects as a scene would hold them, and lifecycle methods called by name.
/// </summary>
static class Host
{
    public static GameManager NewRun()
    {
        GameManager.instance = null;
        SceneManager.LoadScene("Lab");
        Input.buttonsDown.Clear();
        Input.buttonsHeld.Clear();
        Input.keysHeld.Clear();
        Input.axes.Clear();
        Time.time = 0;
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.gameObject.SendMessage("Awake");
        return manager;
    }

    public static void Press(string button, Component component)
    {
        Input.buttonsDown.Add(button);
        component.gameObject.SendMessage("Update");
        Input.buttonsDown.Clear();
    }

    public static Collider Player(float x, float y, float z)
    {
        var player = new GameObject("Player") { tag = "Player" }.AddComponent<PlayerIdentifier>();
        player.transform.position = new Vector3(x, y, z);
        return player.gameObject.AddComponent<Collider>();
    }

    public static PuzzleView OpenPuzzle()
    {
        var puzzle = new GameObject("Puzzle").AddComponent<PuzzleView>();
        puzzle.ContentViewSwitcher = new GameObject("Switcher").AddComponent<ViewSwitcher>();
        puzzle.SlotList = new GameObject("SlotList").AddComponent<List>();
        puzzle.Initialize();
        puzzle.SlotList.Items = puzzle.Slots;
        return puzzle;
    }

    public static void Select(PuzzleView puzzle, int slot, bool selected = true)
    {
        puzzle.SlotSelected(new ItemSelectionActionData { Item = puzzle.Slots[slot], IsSelected = selected });
    }
}
