using UnityEngine;
using UnityEngine.SceneManagement;

public class TerminalScript : MonoBehaviour
{
    public int sendID;
    public int recieveID;
    public string scene;
    public bool locked;
    bool active;
    /// <summary>
    /// A single code, unlike the array DoorScript checks.
    /// </summary>
    public string activationKey;
    KeyCode activate = KeyCode.Return;
    // Start is called before the first frame update
    void Start()
    {
        if(!locked){
            locked = GameManager.containsCode(activationKey);
        }
        // Same arrival rule as doors: match the last sendID, clear it, then move the player here
        // keeping z.
        if(recieveID==GameManager.instance.TheLastID()){
            GameManager.instance.ClearID();
            GameObject player = GameObject.FindObjectOfType<PlayerIdentifier>().gameObject;
            player.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,player.transform.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The scene is saved before loading so goBack can return to it.
        if(!locked && active &&  Input.GetButtonDown("Submit")) {
            //save the scene
            GameManager.instance.SaveScene();
            //save this scripts id
            GameManager.instance.ThroughTheDoor(sendID);
            //go to the next scene
            SceneManager.LoadScene(scene);
        }
    }
    void OnTriggerEnter(Collider coll) {
		if (coll.tag.Equals("Player")) {
            active = true;
		}
	}
    void OnTriggerExit(Collider coll) {
		if (coll.tag.Equals("Player")) {
            active = false;
		}
	}
}
