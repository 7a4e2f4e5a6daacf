using UnityEngine;

public class TransitionLastScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Entering this scene returns to the menu and drops the manager's state.
        GameManager.instance.GoToMainMenu();
    }
}
