/*
 * Applies weaponDamage on trigger contact according to side. Non-enemy weapons hurt Enemy-tagged
 * objects, and enemy weapons hurt Minion- or Player-tagged ones. Normal projectiles are removed
 * after hitting a minion or the player.
 */
using UnityEngine;

public class weaponCollision : MonoBehaviour {
	public float weaponDamage=1.0f;
	public bool isEnemy;
	public bool isNormalProjectile;
	
	 void OnTriggerEnter (Collider other){
		//projectile
		if(other.transform.tag=="Enemy" && !isEnemy){
			if(other.transform.GetComponent<morsoBehaviour>()){
				other.transform.GetComponent<morsoBehaviour>().substractHealth(weaponDamage,transform);
			}
		}
		
		//hitting my team
		if(other.transform.tag=="Minion" && isEnemy){
			Debug.Log("hittaa");
			if(other.transform.GetComponent<healthScript>()){
				other.transform.GetComponent<healthScript>().substractHealth(weaponDamage,transform);
				if(isNormalProjectile)killThis();
			}
		}
		
		//hitting the player
		if(other.transform.tag=="Player" && isEnemy){
			if(other.transform.GetComponent<healthScript>()){
				other.transform.GetComponent<healthScript>().substractHealth(weaponDamage,null);
				if(isNormalProjectile)killThis();
			}
		}
	}
	
	void killThis(){
		//die
		if(isNormalProjectile)transform.GetComponent<projectileMoving>().killThis();
		else Destroy(gameObject);
	}
	
}
