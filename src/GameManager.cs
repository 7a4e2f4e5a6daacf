/*
 * Keeps state across scene loads as a singleton: unlocked door codes, the ID of the last door
 * passed, and the last scene name. Doors write the ID before loading a scene, and in the new scene
 * they read it and clear it in Start.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    int lastID;
    //the list of door codes
    ArrayList codes;
    //Singleton
    public static GameManager instance;
    string lastScene;

    

    public void Awake()
    {
        // A duplicate created by reloading a scene destroys itself, so the first instance keeps
        // its codes; "Override" is unlocked from the start.
        if(instance == null){
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            codes = new ArrayList();
            lastID=-1;
            codes.Add("Override");
        } else {
            Destroy(this.gameObject);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape)){
            GoToMainMenu();
        }
    }
    public void GoToMainMenu(){
        // Clearing instance before destroying lets the next GameManager's Awake become the
        // singleton, with a fresh code list and an ID of -1.
        instance = null;
        SceneManager.LoadScene("MainMenuScene");
        Destroy(this.gameObject);
    }
    //Unlock a code
    public void UnlockCode(string code){
        instance.codes.Add(code);
    }
    //check code
    public static bool containsCode(string code){
        return instance.codes.Contains(code);
    }
    public void ThroughTheDoor(int id){
        lastID = id;
    }
    public int TheLastID(){
        return lastID;
    }
    public void ClearID(){
        lastID= -1;
    }
    public void SaveScene(){
        lastScene = SceneManager.GetActiveScene().name;
    }
    public void goBack(){
        SceneManager.LoadScene(lastScene);
    }
}
