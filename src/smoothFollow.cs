/*
 * Moves this object a fixed fraction of the remaining gap to its target each physics step. With
 * 0.2, a gap of 10 shrinks to 8, then 6.4.
 */
using UnityEngine;

public class smoothFollow : MonoBehaviour {
	private Transform _transform;
	public Transform target;
	public float smoothPower=.2f;
	
	// Use this for initialization
	void Start () {
		_transform=transform;
	}
	
	void FixedUpdate () {
		if(target){
			Vector3 difference=target.position-_transform.position;
			difference*=smoothPower;
			Vector3 newPosition=_transform.position;
			newPosition+=difference;
			
			_transform.position=newPosition;
		}
	}
}
