/*
 * Explodes into prefab pieces loaded from Resources. It can spawn an explosion effect prefab and a
 * crash sprite, then pieceNumber falling pieces, each with a random offset, rotation, scale and
 * outward speed. explode is rate-limited by delay through tapTime. It hides the object and sets
 * toKill only when explodeOnTap is on. Touching an object tagged groundTag switches explodeOnTap
 * on and triggers the explosion.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ObjectExplosion3D : ObjectExplosion
{
	public string pieceName;
	public int pieceNFrom = 1;
	public int pieceNTo = 2;
	public int pieceNumber = 20;
	public float pieceScale = 1f;

	public string groundTag = "GROUND";

	public Vector3 epicenter = Vector3.zero;
	public Vector3 explosionStartSize = new Vector3( 100f, 100f, 100f );
	public string explosionName;
	public float accelerationRate = 1000f;

	GameObject getPiece( string pName )
	{
		GameObject theObject = GameObject.Instantiate( Resources.Load( pName ), transform.position, transform.rotation ) as GameObject;
		if ( collidablePieces )
		{
			theObject.AddComponent<Rigidbody>();
			theObject.AddComponent<SphereCollider>();
		}
		return theObject;
	}

	protected override void generatePieces( Vector3 srcPos )
	{
		for ( int i = 0; i < pieceNumber; ++i )
		{
			// The integer Random.Range excludes its upper bound, so the defaults 1 and 2 always
			// give the suffix "1".
			string pn = pieceName + Random.Range( pieceNFrom, pieceNTo ).ToString();

			Vector3 startPos = Vector3.zero;
			Vector3 pos = srcPos + epicenter;
			Quaternion rot = transform.rotation;
			float scale = pieceScale;

			GameObject newObject = getPiece( pn );
			newObject.name += i.ToString();

			ObjectFallSimple objFallSimple = newObject.AddComponent<ObjectFallSimple>();

			// Absolute values let negative sizes define the same box; each piece is offset
			// randomly within plus or minus the size on each axis.
			float fx = Mathf.Abs( explosionStartSize.x );
			float fy = Mathf.Abs( explosionStartSize.y );
			float fz = Mathf.Abs( explosionStartSize.z );

			startPos = new Vector3( Random.Range( -fx, fx ), Random.Range( -fy, fy ), Random.Range( -fz, fz ) );
			pos += startPos;
			rot = Random.rotation;
			scale = Random.Range( pieceScale / 2f, pieceScale );

			newObject.transform.position = pos;

			if ( spin == SpinType.ROTATE )
			{
				newObject.transform.rotation = rot;
				objFallSimple.addTorque( getTorqueSpeed() );
			}

			newObject.transform.parent = getParent();
			newObject.transform.localScale = gameObject.transform.localScale * scale;

			// The velocity follows the random offset from the epicenter, so pieces fly outward at
			// half to full pieceSpeed.
			objFallSimple.addVelocity( startPos.normalized * Random.Range( pieceSpeed / 2, pieceSpeed ) );

			objFallSimple.spin = spin;
			// Lifetime is jittered by ±10%; 3 seconds becomes 2.7..3.3.
			objFallSimple.lifeTime = pieceLifeTime * ( 1f + Random.Range( -0.1f, 0.1f ) );
			objFallSimple.accelerationRate = accelerationRate;
		}
	}

	void OnCollisionEnter( Collision collision )
	{
		if ( groundTag != null && collision.collider.gameObject.tag == groundTag )
		{
			this.explodeOnTap = true;
			activateOnTap();
		}
	}

	Action onExplodeAction;

	public void setOnExplodeAction( Action action )
	{
		onExplodeAction = action;
	}

	protected override void explode( Vector3 pos )
	{
		if ( Time.time - tapTime >= delay )
		{
			GameObject explosion = Resources.Load( explosionName ) as GameObject;
			if ( explosion != null )
			{	
				GameObject se = GameObject.Instantiate( explosion, transform.position, transform.rotation );
				se.transform.parent = getParent();

				SFXExplosion sfx = se.GetComponent<SFXExplosion>();
				if ( sfx != null )
				{
					sfx.explodeOnStart = true;
					sfx.parentName = this.name;
				}
			}

			tapTime = Time.time;

			createCrashSprite( transform.position );

			// Pieces are only spawned when the frame-rate estimate is above 10, that is, when
			// deltaTime is under 0.1 seconds.
			float fps = 1f / Time.deltaTime;
			if ( fps > 10.0f )
			{
				generatePieces( pos );
			}

			// With explodeOnTap off, the object stays visible and collidable and can explode again
			// once delay has passed.
			if ( explodeOnTap )
			{
				toKill = true;
				if ( GetComponent<Renderer>() != null )
				{
					GetComponent<Renderer>().enabled = false;
				}
				if ( GetComponent<Collider>() != null )
				{
					GetComponent<Collider>().enabled = false;
				}
			}

			if ( onExplodeAction != null )
			{
				onExplodeAction();
			}
		}
	}
}
