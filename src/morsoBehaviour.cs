/*
 * An enemy's (morso's) health. substractHealth lowers it by the damage and destroys the morso once it
 * reaches 0 or less.
 */
using UnityEngine;

public class morsoBehaviour : MonoBehaviour {
	public float health=10;
	
	public void substractHealth(float damage, Transform attacker){
		health-=damage;
		if(health<=0)Destroy(gameObject);
	}
}
