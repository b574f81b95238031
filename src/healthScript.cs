/*
 * The health of a skeleton minion, the player or a morso. substractHealth lowers it by the damage and destroys
 * the object once it reaches 0 or less.
 */
using UnityEngine;

public class healthScript : MonoBehaviour {
	public float health=10;
	
	public void substractHealth(float damage, Transform attacker){
		health-=damage;
		if(health<=0)Destroy(gameObject);
	}
}
