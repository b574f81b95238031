/*
 * Spawns both explosion prefabs at this object's position two seconds after Start, then every two
 * seconds.
 */
using UnityEngine;

public class spawnExplosion : MonoBehaviour {
	public Transform explosion1;
	public Transform explosion2;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("explode",2,2);
	}
	
	void explode(){
		Instantiate(explosion1,transform.position,Quaternion.identity);
		Instantiate(explosion2,transform.position,Quaternion.identity);
	}
}
