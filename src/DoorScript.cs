/*
 * Acts as a door between scenes. When the player is inside its trigger, the door is unlocked and
 * Submit is pressed, it stores the current scene name and its own send ID in GameManager, then
 * loads its target scene. On Start, if its receive ID matches the ID left by the last door used,
 * it moves the player onto itself and clears that ID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DoorScript : MonoBehaviour
{
    public int sendID;
    public int recieveID;
    public string scene;
    public bool locked;
    bool active;
    public string[] activationKey;
    KeyCode activate = KeyCode.Return;
    // Start is called before the first frame update
    void Start()
    {
        // A locked door opens only if every entry of activationKey is among GameManager's codes;
        // an empty array leaves missingCode false, so the door unlocks.
        if(locked){
            bool missingCode=false;
            foreach (string code in activationKey)
            {
                if(!GameManager.containsCode(code)){
                    missingCode = true;
                    break;
                }
            }
            locked = missingCode;
        }
        // The player keeps its own z and takes this door's x and y; ClearID resets the stored ID
        // to -1 afterwards.
        if(recieveID==GameManager.instance.TheLastID()){
            GameManager.instance.ClearID();
            GameObject player = GameObject.FindObjectOfType<PlayerIdentifier>().gameObject;
            player.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,player.transform.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // active is set only by the trigger callbacks below, so Submit works only while the player
        // is inside this collider.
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
