/*
 * Board node that places a fired object at one of its cannons, copying that cannon's position and
 * rotation.
 */
using UnityEngine;

public class Node : MonoBehaviour {
	public NodeType type;
	public GameObject[] cannons;
	
	public virtual void fire(GameObject fireObj, int i){
		fireObj.transform.position = cannons[i].transform.position;
		fireObj.transform.rotation = cannons[i].transform.rotation;
	}
}
