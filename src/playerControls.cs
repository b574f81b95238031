/*
 * Reads player input each frame and turns it into movement, minion summoning and a mana-paid
 * detonation. Update regenerates mana and stores the movement axes, then summons minions under the
 * cursor while the left button is held and handles right-click detonation. FixedUpdate then
 * applies the stored axes as force. Start looks up the MorsoContainer and SkeletonContainer
 * objects, so both must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class playerControls : MonoBehaviour {

	#region variables
	private float horMov;
	private float verMov;
	
	public float speed=10;
	public float rotationSpeed=5;
	public Transform skeleton;
	
	public float skeletonCooldown=.3f;
	private float skeletonSpawnTime;
	private Rigidbody _rigidBody;
	private Transform _skeletonContainer;
	public int skeletonCap=15;
	public Transform _corpseExploder;
	public Transform _summonParticles;

	public float mana=100;

	private float maxMana;

	public float manacostExplosion=50;
	private Transform _morsoContainer;
	public float manaRegen=15;
	public RectTransform manabar;
	public float explosionRange=3;
	public float damage=4;
	public AudioClip summon;
	public AudioClip bomb;
	private bool spawning;

	public Transform explosion;
	#endregion
	
	void Start () {
		_morsoContainer=GameObject.Find("MorsoContainer").transform;
		_rigidBody=gameObject.GetComponent<Rigidbody>();
		_skeletonContainer=GameObject.Find("SkeletonContainer").transform;
		
		maxMana=mana;
	}
	
	//Main update
	void Update () {
		// Regenerates manaRegen per second, scaled by frame time, then clamps. At 15 per second
		// and 60 frames per second, that is about 0.25 per frame.
		mana+=manaRegen*Time.deltaTime;
		if(mana>maxMana)mana=maxMana;
		
		updateMana();
		
		horMov=verMov=0;
		if(Input.GetKey(KeyCode.W)){horMov=-1;}
		if(Input.GetKey(KeyCode.S)){horMov=1;}
		if(Input.GetKey(KeyCode.A)){verMov=-1;}
		if(Input.GetKey(KeyCode.D)){verMov=1;}
		
		if(Input.GetMouseButtonDown(0)){
			spawning=true;
		}
		if(Input.GetMouseButtonUp(0)){
			spawning=false;
		}
		
		//spawning stuff when clicking
		if(spawning && Time.time>skeletonSpawnTime+skeletonCooldown && _skeletonContainer.childCount<skeletonCap){
			skeletonSpawnTime=Time.time;
			
			//play ssounds
			gameObject.GetComponent<AudioSource>().PlayOneShot(summon,0.4f);
			
			Ray ray=Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit hit;
			  
			if (Physics.Raycast (ray,out hit))
			{
				Vector3 skelPos=hit.point;
				skelPos.y=0.5f;
				
				//summon particles
				if(_summonParticles)Instantiate(_summonParticles, skelPos, Quaternion.identity);
				
				//summon skeleton
				Transform newSkeleton=Instantiate(skeleton,skelPos,Quaternion.identity);
				newSkeleton.parent=_skeletonContainer;
			}
		}
		
		//explode button clicked
		if(Input.GetMouseButtonDown(1)&& mana>manacostExplosion){
			
			//sound
			if(_skeletonContainer.childCount>0){
				gameObject.GetComponent<AudioSource>().PlayOneShot(bomb);
			}
			
			// The cost is paid once per click, however many minions detonate. The check above is
			// strict, so 50 mana is not enough for a cost of 50.
			mana-=manacostExplosion;
			for(int i=_skeletonContainer.childCount-1; i>-1;i--){
				Transform target =_skeletonContainer.GetChild(i);
				
				//explosion
				if(explosion)Instantiate(explosion,target.position,Quaternion.identity);
				
					//checking all enemies if close enough to hit
					for(int g=_morsoContainer.childCount-1; g>-1; g--){
						Transform enemy =_morsoContainer.GetChild(g);
						float differenceMag=(enemy.position-target.position).magnitude;
						if(differenceMag<explosionRange){
							enemy.GetComponent<morsoBehaviour>().substractHealth(damage,null);
						}
					}
				
				
				//kill skeleton
				target.GetComponent<healthScript>().substractHealth(99,null);
			}
		}
	}
	
	void updateMana(){
		// The bar width is proportional to mana and reaches 300 when mana is full. For example, 50
		// of 100 mana gives 150 by 20.
		manabar.sizeDelta=new Vector2((mana/maxMana)*300,20);
	}
	
	//physics
	void FixedUpdate () {
		
		Vector3 move=new Vector3(horMov,0,verMov).normalized*Time.deltaTime*speed;
		if(move!=Vector3.zero){
			_rigidBody.AddForce(move);
			
			Quaternion targetRotation = Quaternion.LookRotation(move);
			transform.rotation=Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime *rotationSpeed);
		}
		
	}
}
