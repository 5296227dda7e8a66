/*
 * Drives a hero's legacy Animation clips from its CharacterController. While grounded and not
 * attacking, it chooses walk or idle from horizontal velocity. Attack plays the attack clip once
 * in a coroutine, which blocks further attacks until the clip ends and then returns to idle.
 */
using UnityEngine;
using System.Collections;

public class TestSoldierAttack : MonoBehaviour {

	public enum HeroState{ idle, walk, attack, death, patrol, jump }
	Vector3 velocityPlayer;
	public HeroState _heroStat = HeroState.idle;
	public bool isAttack;
	public AnimationClip a_Idle;
	public AnimationClip a_Walk;
	public AnimationClip a_Attack;
	public float a_IdleSpeed = 1.0f;
	public float a_WalkSpeed = 2.0f;
	public float a_AttackSpeed = 1.0f;
	private bool canPlayAnimAttack = true;
	private Animation _anim;
	private AudioSource audio;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		audio.loop = false;
		audio.playOnAwake = false;
		GetComponentInChildren<Animation>()[a_Idle.name].speed = a_IdleSpeed;
		GetComponentInChildren<Animation>()[a_Walk.name].speed = a_WalkSpeed;
		GetComponentInChildren<Animation>()[a_Attack.name].speed = a_AttackSpeed;
		_anim = GetComponentInChildren<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		velocityPlayer = GetComponent<CharacterController> ().velocity;
		// Only the coroutine leaves the attack state. While airborne, the previous state is kept.
		if(_heroStat != HeroState.attack){
			if(GetComponent<CharacterController> ().isGrounded){
				if( velocityPlayer.x != 0 || velocityPlayer.z != 0){
					_heroStat = HeroState.walk;
				}else{
					_heroStat = HeroState.idle;
				}
			}
		}

		switch(_heroStat){
		case HeroState.attack:
			break;
		case HeroState.walk:
			_anim.CrossFade (a_Walk.name);
			break;
		case HeroState.idle:
			_anim.CrossFade (a_Idle.name);
			GetComponent<AudioSource>().Stop();
			break;
		case HeroState.jump:

			break;
		}
	}

	public void Attack(){
		if(canPlayAnimAttack){
		_heroStat = HeroState.attack;
		// The coroutine is started by name, so the string must match the method name, and it
		// receives the clip name as its argument.
		StartCoroutine ("PingPingOnce",a_Attack.name);
		}
	}

	IEnumerator PingPingOnce(string animationName)
	{
		canPlayAnimAttack = false;
		// Once makes the clip stop after a single pass instead of looping.
		_anim [animationName].wrapMode = WrapMode.Once;

		_anim.CrossFade (a_Attack.name);
		// Waits for the clip's real play time: a 2-second clip at speed 2 waits 1 second.
		yield return new WaitForSeconds (_anim [animationName].length / _anim [animationName].speed);

		_anim.Stop();
		_heroStat = HeroState.idle;
		canPlayAnimAttack = true;
	}

}
