/*
 * Fires fanned volleys. startVolley runs every speed seconds and repeats Shoot every delayBetween
 * seconds until numberOfProjectiles shots are fired, then cancels and resets the count.
 */
using UnityEngine;

public class shooting : MonoBehaviour {
	public Transform projectile;
	private Transform _transform;
	public float speed=1;
	public int numberOfProjectiles=3;
	private int shotsFired;
	public float dirChange=20;
	public float startingDir;
	public bool shootForward=true;
	public float delayBetween=.2f;

	// Use this for initialization
	void Start () {
		_transform=transform;
	
		InvokeRepeating("startVolley",0f,speed);
	}
	
	void startVolley(){
			InvokeRepeating("Shoot",0f,delayBetween);
	}
	
	void Shoot(){
		shotsFired++;
		Transform newProjectile=Instantiate(projectile,_transform.position,Quaternion.identity);
		Vector3 newRotate=_transform.rotation.eulerAngles;
		// Each shot turns further. With startingDir 0 and dirChange 20, three shots leave at the
		// yaw minus 20, 40 and 60 degrees.
		newRotate.y-=startingDir+shotsFired*dirChange;
		newProjectile.rotation=Quaternion.Euler(newRotate);
		if(shotsFired>=numberOfProjectiles){
			CancelInvoke("Shoot");
			shotsFired=0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
