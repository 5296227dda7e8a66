using UnityEngine;
using System.Collections;

public class ArrowScript : MonoBehaviour
{

	public Vector3 pos;
	private Transform trans;
	public Transform plu;
	private Rigidbody rb;
	private Vector3 vel;

	private void Start() {
		this.rb = GetComponent<Rigidbody>();
		// Launch adds 30 units/s along the camera's view direction, ignoring mass.
		rb.AddForce(Camera.main.transform.forward * 30, ForceMode.VelocityChange);
	}

	//WHEN THE ARROW IS ENABLED
	void OnEnable()
	{
		//ENABLE COLLISION
		GetComponent<BoxCollider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		pos = transform.position + plu.transform.position;
		
		//WIND FORCE WHILE FLYING
		vel = transform.InverseTransformDirection(this.rb.velocity);
		vel.y = 0;
		// Drag opposes horizontal local velocity at 1/10000 of it: 30 units/s forward gives 0.003.
		vel = -vel / 10000;
		vel = MySingletonClass.Instance.referencePlayer.transform.TransformDirection(vel);
		this.rb.AddForceAtPosition(vel * Time.deltaTime, pos, ForceMode.VelocityChange);
	}
	
	
	
	//ON COLLISION
	void OnCollisionEnter(Collision _collision)
	{
		//MAKE THIS ARROW STAY FIXED. BY MAKING IT KINEMATIC
		if(_collision.collider.tag != "Player"){
			// Hitting the Player leaves the arrow flying. Any other hit sticks it, parents it to
			// what it hit and stops further collisions.
			this.rb.isKinematic = true;
			//PARENT THE ARROW TO THE COLLIDER
			transform.parent = _collision.transform;
			//DISABLE COLLIDER
			GetComponent<BoxCollider>().enabled = false; 
			if(_collision.gameObject.GetComponent<AnimatorCreeps>()){
				// Each sticking hit takes 20 health from a target that has AnimatorCreeps.
				_collision.gameObject.GetComponent<AnimatorCreeps>().currentHeath -= 20f;
			}
		}
		
	}	//FUNCTIONS.
	
	
	
	private IEnumerator wait(float time, Collision _collision){
		yield return new WaitForSeconds(time);
		this.rb.isKinematic = true;
		transform.parent = _collision.transform;
	}
	
}	//CLASS END.
