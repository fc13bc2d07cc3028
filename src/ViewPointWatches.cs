/*
 * Clock puzzle. Dragging around the minute arrow turns it, and turns the hour arrow by a twelfth
 * of that, while angleMin and angleHour track both arrows in [0,360). The pendulum gets a
 * collider, plays taskClip and shakes through ObjectShaker. Touching it checks the shown time
 * against requiredHours and requiredMins. Within two minutes the point completes and the skin
 * animation stops; otherwise audioReaction plays.
 */
using UnityEngine;

/// <summary>
/// Точка угадать время.
/// </summary>
public class ViewPointWatches : ViewPoint {
	
	public AudioClip onCompleteAudio;
	
	public string arrowMinName = "arrow-min";
	public string arrowHourName = "arrow-hour";
	public Vector3 rotorAxis = Vector3.forward;
	public string pendulumName = "pendulum";
	public Vector3 pendulumAxis = Vector3.forward;
	public int requiredHours = 3;
	public int requiredMins;

	
	private GameObject arrowMin = null;
	private GameObject arrowHour = null;
	private GameObject pendulum = null;
	private Vector2 lastTouchPos = TouchObject.NULL_VECTOR2;
	private Vector2 axisTouchPos = TouchObject.NULL_VECTOR2;
	private float angleHour = 0;
	private float angleMin = 0;
		
	protected override void init () {
		isDone = false;
		
		arrowMin = ObjBase.findWithNameDeep(getSkin(), arrowMinName);
		arrowHour = ObjBase.findWithNameDeep(getSkin(), arrowHourName);
		pendulum = ObjBase.findWithNameDeep(getSkin(), pendulumName);
		
		if (pendulum.GetComponent<Collider>() == null) {
			pendulum.AddComponent<BoxCollider>();
		}
		
		pendulum.AddComponent<Animation>();
		ObjBase.PlayAnimation(pendulum.GetComponent<Animation>(), taskClip);
		
		ObjectShaker os = pendulum.GetComponent<ObjectShaker>();
		if (os == null) {
			os = pendulum.AddComponent<ObjectShaker>();
		}
		
		os.onTouchActionExtern = onTouchPendulum;
		os.shakeTime = 1;
		os.shakeNum = 2;
		os.shakeAxis = pendulumAxis;
	}
	
	float getHour () {
		// Whole hour from 0 to 11; an angle of 95 degrees gives 3.
		return Mathf.FloorToInt(12 * angleHour / 360);
	}
	
	float getMins () {
		// Whole minute from 0 to 59; an angle of 90 degrees gives 15.
		return Mathf.FloorToInt(60 * angleMin / 360);
	}
	
	/// <summary>
	/// Wraps only once into [0,360), which is enough for every drag tick because Vector3.Angle
	/// never exceeds 180.
	/// </summary>
	float addAngle(float a, float da) {
		a += da;
		if (a >= 360) {
			a -= 360;
		}
		if (a < 0) {
			a += 360;
		}
		return a;
	}
	
	protected override void onUpdate () {
		Vector2 touchPos = TouchObject.getTouchPointScreen();
		
		if (touchPos != TouchObject.NULL_VECTOR2) {
			
			if (axisTouchPos == TouchObject.NULL_VECTOR2) {
				axisTouchPos = Camera.main.WorldToScreenPoint(arrowMin.transform.position);
			}
			
			if (lastTouchPos != TouchObject.NULL_VECTOR2) {
				Vector2 a = touchPos - axisTouchPos;
				Vector2 b = lastTouchPos - axisTouchPos;
				
				Vector3 cross = Vector3.Cross (a, b).normalized;
				
				float tickAngle = Vector3.Angle (b, a) * cross.z;
				arrowMin.transform.Rotate(rotorAxis, tickAngle);
				// The hour arrow moves a twelfth of the minute arrow's angle, so a full
				// minute-arrow turn moves it 30 degrees.
				arrowHour.transform.Rotate(rotorAxis, tickAngle / 12);
				
				angleMin = addAngle(angleMin, tickAngle);
				angleHour = addAngle(angleHour, tickAngle / 12);
			}
			
			lastTouchPos = touchPos;
		}
		else {
			lastTouchPos = axisTouchPos = TouchObject.NULL_VECTOR2;
		}
	}
	
	void onTouchPendulum () {
		// Adding 1080 keeps the left operand of % non-negative for required times under 12 hours,
		// so d lands in [-360,359]. With 3:00 required and 2:58 shown, 178 - 180 + 1080 = 1078,
		// mod 720 gives 358, and minus 360 gives -2, which passes.
		float d = (getHour() * 60 + getMins() - requiredHours * 60 - requiredMins + 1080) % 720 - 360; // minutes off, round the dial
		if (isAvailable && d >= -2 && d <= 2) 
		{
			isDone = true;
			isComplete = true;
			Complete();
			
			if (skin != null && skin.GetComponent<Animation>() != null) {
				skin.GetComponent<Animation>().Stop();
			}
		}
		else {
			playAudio(audioReaction);
		}
	}
}
