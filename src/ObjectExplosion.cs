/*
 * Base for objects that blow apart on a tap, a collision or a named message; subclasses fill in
 * explode and generatePieces. Taps and messages both reach explode through Explode. Once toKill is
 * set, Update_This waits for any AudioSource to finish, then sends onExplodeMessage and deletes
 * the object.
 */
using UnityEngine;

public class ObjectExplosion : TouchObject
{
	public SpinType spin = SpinType.ROTATE;
	public string startMessage;
	public string onExplodeMessage;

	public bool explodeOnTap = true;
	public bool explodeOnCollide = true;
	public float pieceSpeed = 200f;
	public float pieceLifeTime = 3f;
	public float delay = 2f;
	public bool collidablePieces;
	public string crashSpriteName;

	protected bool toKill = false;
	protected float tapTime;

	public enum SpinType
	{
		NONE,
		ROTATE,
		FOLLOW,
	}

	void Start()
	{
		// Starting at -delay lets the first explode pass its Time.time - tapTime >= delay check
		// even at time zero.
		tapTime = -delay;
	}

	protected override void Update_This()
	{
		if ( toKill )
		{
			if ( GetComponent<AudioSource>() ==  null || !GetComponent<AudioSource>().isPlaying )
			{
				if ( onExplodeMessage != null && onExplodeMessage.Length > 0 )
				{
					SendMessage( onExplodeMessage );
				}
				delete();
			}
		}
	}

	protected Transform getParent()
	{
		return transform.root;
	}

	protected virtual void generatePieces( Vector3 srcPos )
	{
	}

	void OnCollisionEnter( Collision collision )
	{
		if ( explodeOnCollide && !toKill )
		{
			activateOnTap();
		}
	}

	void OnTriggerEnter( Collider collider )
	{
		Debug.Log( this.name + " was collided by " + collider.name );
		if ( explodeOnCollide && !toKill )
		{
			activateOnTap();
		}
	}

	protected void createCrashSprite( Vector3 pos )
	{
		if ( crashSpriteName != null && crashSpriteName.Length > 0 )
		{
			GameObject crash = ResourceManager.createSprite( GetComponent<Renderer>().material.mainTexture.name, crashSpriteName );
			if ( crash != null )
			{
				crash.transform.position = pos;
				crash.transform.parent = transform.parent;
			}
		}
	}

	protected float getTorqueSpeed()
	{
		// Gives -1..-0.5 or 1..1.5, depending on whether the rounded value is 0 or 1, scaled by
		// 0.02 * pieceSpeed; with pieceSpeed 200 that is -4..-2 or 4..6.
		return 0.02f * pieceSpeed * ( Random.Range( -1f, -0.5f ) + 2f * Mathf.Round( Random.Range( 0f, 1f ) ) );
	}

	protected virtual void explode( Vector3 pos )
	{
	}

	void Explode( Vector3 pos )
	{
		explode( pos );
	}

	protected override void onTapAction()
	{
		if ( !toKill && explodeOnTap )
		{
			Explode( this.transform.position );
		}
	}

	/// <summary>
	/// The message path plays the tap audio and forwards onTapMessage itself, then explodes at the
	/// object's own position.
	/// </summary>
	protected override void CatchMessage( string message )
	{
		if ( message == startMessage && !toKill )
		{
			playAudio( audioAction );

			if ( onTapMessageOn )
			{
				SendMessage( onTapMessage );
			}

			Explode( this.transform.position );
		}
	}

}
