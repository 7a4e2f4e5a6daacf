/*
 * Orb component that moves forward every frame and carries a type, a power and an id. Its sprite
 * follows its type and is set when the object is enabled and whenever setType runs. killSelf
 * announces the removal through the event aggregator and then destroys the object.
 */
using UnityEngine;
using Assets.Services;

public class Energy : MonoBehaviour {

	public enum Type{fire,water,electric};
	public int power = 1;
	public Sprite[] orbs;
	public float movespeed = 1;
	public int id;
	public Type type;
	Rigidbody2D ridge;

    public Energy(Energy other)
    {
        this.type = other.type;
        this.power = other.power;
    }

    void OnEnable(){
		ridge = GetComponent<Rigidbody2D> ();
		setType (type);
	}

	void Update(){
		// Moves along the object's own right axis at movespeed units per second, so the way it
		// faces sets its path.
		ridge.transform.position += transform.right * Time.deltaTime*movespeed;
	}

	public void setType(Type typChng){
		type = typChng;
		// Sprite index for each type is fire 0, water 1 and electric 2, so orbs needs at least
		// three entries.
		switch (type) {
		case Type.fire:
				gameObject.GetComponent<SpriteRenderer>().sprite = orbs[0];
			break;
		case Type.electric:
				gameObject.GetComponent<SpriteRenderer>().sprite = orbs[2];
			break;
		case Type.water:
				gameObject.GetComponent<SpriteRenderer>().sprite = orbs[1];
			break;
		}
	}

	public void setPower(int pwrChng){
		power = pwrChng;
	}

	void setMaterial(Color color){
		gameObject.GetComponent<SpriteRenderer>().color = color;
	}
	public void setId(int idChng){
		id = idChng;
	}
	public Type getType(){
		return type;
	}
	public int getPower(){
		return power;
	}
	public int getId(){
		return id;
	}
    public void killSelf()
    {
        // Publishing before Destroy lets listeners receive the GameObject while it still exists.
        EventAggregator.Publish<RemoveMsg>("RmvMsg",new RemoveMsg() { Model = this.gameObject });
        Destroy (gameObject);
    }

}

public class destroyMe{
  public GameObject Model { get; set; }
}
