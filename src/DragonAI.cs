using UnityEngine;

/// <summary>
/// Chooses a state each frame from the distance to the TagAttack target and to objPoint, then plays
/// the matching clip and moves.
/// </summary>
public class DragonAI : MonoBehaviour
{
	public string TagAttack;
	private Transform target;			
	public int moveSpeed;
	public int rotationSpeed;
	public float maxDistance;
	private float curDistance;
	public int reactionDistance;
	private float pointDistance;
	public GameObject objPoint;
	private Transform point;
	private Transform myTransform; 
	
	public AnimationClip a_Idle;				// مدلینگ انیمیشن 
	public AnimationClip a_Fly;			// مدلینگ انیمیشن 
	public AnimationClip a_Attack;			// مدلینگ انیمیشن 
	public AnimationClip a_Death;			// مدلینگ انیمیشن 
	public AnimationClip a_Jump;			// مدلینگ انیمیشن 
	public AnimationClip a_Landing;			// مدلینگ انیمیشن 
	public AnimationClip a_Sleep;			// مدلینگ انیمیشن 
	
	
	public float a_IdleSpeed = 1.0f;			// سرعت انیمیشن 
	public float a_FlySpeed = 1.0f;		// سرعت انیمیشن 
	public float a_AttackSpeed = 1.0f;			// سرعت انیمیشن 
	public float a_DeathSpeed = 1.0f;			// سرعت انیمیشن 
	public float a_JumpSpeed = 1.0f;			// سرعت انیمیشن 
	public float a_LandingSpeed = 1.0f;			// سرعت انیمیشن
	public float a_SleepSpeed = 1.0f;			// سرعت انیمیشن 
	
	
	//متغیر برای مسیر یابی  
	public enum AIStat
	{
		idle,
		walkPlayer,
		walkPoint,
		attack,
		jump,
		landing,
		sleep
	}
	private AIStat _aiStat = AIStat.idle;
	
	private Animation _animation; 
    
	
	
	
	
	
	void Awake () 
	{
		// حافظه این ایستاتوس را إلآن می سازیم
		myTransform = transform; 
		
		// مشخص میسازیم که این اسکرپت درحال اجرا 
		//ایا به کامپوننت آنیمیشن دسترسی دارد یا خیر ;
		_animation = GetComponent<Animation>();
		
		// در صورت عدم شناسایی برای هر بازه تایم
		// یک بار از این بخش کد سراغ چیلد ها می رویم ;
		if (_animation == null)
		{
			// Falls back to an Animation on a child when none sits on this object.
			_animation = GetComponentInChildren<Animation>();
		}
		
	}
	
	
	
	void Start () 
	{
		// برای شکار و جستجو
		GameObject targ = GameObject.FindGameObjectWithTag( TagAttack );
		// An object tagged TagAttack must exist by Start, or targ is null here.
		target = targ.transform;	

		//برای مسیر یابی
		point = objPoint.transform;
		
		//جهت ارائه سرعت برای هر انیمیشن
		_animation[a_Idle.name].speed = a_IdleSpeed;
		_animation[a_Fly.name].speed = a_FlySpeed;
		_animation[a_Attack.name].speed = a_AttackSpeed;
		
		// Zero means unset; 3 becomes the attack range.
		if(maxDistance == 0)
		{
			maxDistance = 3f;
		}
	}
	



	void Update () 
	{
		// محاسبه بین دینامیک ابجکت و برای شکار و جستجو
		curDistance = Vector3.Distance(target.position, myTransform.position);
		
		// محاسبه بین  ابجکت دیگر و برای مسیر یابی
		pointDistance = Vector3.Distance(point.position, myTransform.position);
		
		// و  صحیح تشخیص انتخاب  تغییر  انیمیشن  
		if ( curDistance >= maxDistance && curDistance <= reactionDistance)
		{
			// Jumps once, then flies to the target while it stays in range.
			if (_aiStat != AIStat.walkPlayer)
				_aiStat =  AIStat.jump;
		}
		else if ( curDistance > reactionDistance && pointDistance > 1f)
		{
			_aiStat = AIStat.walkPoint;	
		}
		else if ( curDistance  <= maxDistance)
		{
			_aiStat = AIStat.attack;
		}
		else if ( _aiStat != AIStat.sleep && _aiStat != AIStat.landing && _aiStat != AIStat.jump)
		{
			_aiStat = AIStat.idle;
		}
		
		
		switch(_aiStat)
		{
		case AIStat.idle:
			// Idle plays no clip of its own; it hands over to landing, which queues the landing
			// clip once and then settles in sleep.
			_aiStat = AIStat.landing;
			break;

		case AIStat.walkPlayer:
			Debug.DrawLine(target.position, myTransform.position, Color.red);
			
			// Slerp with rotationSpeed times deltaTime turns gradually. Movement follows the
			// current forward, so the path curves while turning.
			myTransform.rotation = Quaternion.Slerp(
				myTransform.rotation, 
				Quaternion.LookRotation( target.position - myTransform.position),
				rotationSpeed * Time.deltaTime);
			
			//move towards the player
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime; 
			_animation.CrossFade(a_Fly.name);
			break;

		case AIStat.walkPoint:
			Debug.DrawLine(point.position, myTransform.position, Color.green);
			Debug.DrawLine(target.position, myTransform.position, Color.yellow);
			
			myTransform.rotation = Quaternion.Slerp(
				myTransform.rotation, 
				Quaternion.LookRotation( point.position - myTransform.position),
				rotationSpeed * Time.deltaTime);
			
			//move towards the point
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime; 
			_animation.CrossFade(a_Fly.name);
			break;
			
		case AIStat.attack:
			Debug.DrawLine(target.position, myTransform.position, Color.red);
			
			myTransform.rotation = Quaternion.Slerp(
				myTransform.rotation, 
				Quaternion.LookRotation( target.position - myTransform.position),
				rotationSpeed * Time.deltaTime);
			
			// Attack only turns toward the target; it does not move.
			_animation.CrossFade(a_Attack.name);
			break;
		case AIStat.landing:
			_animation.CrossFadeQueued(a_Landing.name);
			_aiStat = AIStat.sleep;
			break;

		case AIStat.sleep:
			if (!_animation.isPlaying)
				_animation.CrossFadeQueued(a_Sleep.name);
			break;

		case AIStat.jump:
			// Jump is queued after the current clip, and the state moves on to walkPlayer.
			_animation.CrossFadeQueued(a_Jump.name);
			_aiStat = AIStat.walkPlayer;
			break;
		}
	}
}
