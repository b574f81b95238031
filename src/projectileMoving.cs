/*
 * Moves the projectile along its forward axis at speed units per second. After lifeTime seconds,
 * or when killThis is called from elsewhere, it spawns the optional explosion and destroys itself.
 */
using UnityEngine;

public class projectileMoving : MonoBehaviour {
	public Transform explosion;
	public float speed=2;
	public float lifeTime=5;
	
	private Transform _transform;
	
	//Use this for initialization
	void Start () {
		Invoke("killThis",lifeTime);
		_transform=transform;
	}
	
	public void killThis(){
		//explode
		if(explosion)Instantiate(explosion,_transform.position,Quaternion.identity);
	
		//kill bullet
		Destroy (gameObject);
	}
	
	void Update () {
		Vector3 move=_transform.position;
		move+=_transform.forward*Time.deltaTime*speed;
		_transform.position=move;
	}
}
