/*
 * Explodes into sprite pieces built at runtime that share this renderer's material, each showing a
 * texture-map image named from pieceName plus a number. With startFromCenter, piece i takes the
 * number i + pieceNFrom and flies along its sprite offset. Otherwise pieces get random numbers,
 * offsets, z rotation and scale. explode is rate-limited by delay, creates the crash sprite and
 * pieces, and hides the object when explodeOnTap is on.
 */
using UnityEngine;

public class ObjectExplosionSprite : ObjectExplosion
{
	public string pieceName;

	public bool startFromCenter;
	public int pieceNFrom = 1;
	public int pieceNTo = 2;
	public int pieceNumber = 20;
	public float pieceScale = 1f;

	GameObject getPiece( int id )
	{
		GameObject theObject = new GameObject();
		theObject.name = this.name + " piece";
		theObject.AddComponent<MeshFilter>();
		theObject.AddComponent<MeshRenderer>();
		theObject.GetComponent<Renderer>().sharedMaterial = GetComponent<Renderer>().sharedMaterial;
		theObject.AddComponent<SpriteTextureMap2D>();

		int pieceN = id;
		// An id below zero or above pieceNTo gets a random number instead; the integer
		// Random.Range excludes pieceNTo, so 1 and 2 always give 1.
		if ( pieceN < 0 || pieceN > pieceNTo )
		{
			pieceN = (int)Mathf.Round( Random.Range( pieceNFrom, pieceNTo ) );
		}

		string pieceSuffix = string.Empty;
		// A negative bound drops the numeric suffix, so every piece uses pieceName + ".png".
		if ( pieceNFrom >= 0 && pieceNTo >= 0 )
		{
			pieceSuffix = pieceN.ToString();
		}

		string picName = pieceName + pieceSuffix + ".png";

		SpriteTextureMap2D st = theObject.GetComponent<SpriteTextureMap2D>();
		st.setPictureName( picName );
		TextureMapItem tmi = st.getTexMap().getItem( picName );
		// The zero offset is the sprite offset as a fraction of sprite size; an offset of (8,4) on
		// a (32,16) sprite gives (0.25,0.25).
		st.setZeroOffset( new Vector2( tmi.spriteOffset.x / tmi.spriteSize.x, tmi.spriteOffset.y / tmi.spriteSize.y ) );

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
			Vector3 startPos = Vector3.zero;
			Vector3 pos = srcPos;
			Quaternion rot = transform.rotation;
			float scale = pieceScale;

			int ni = -1;
			if ( startFromCenter )
			{
				ni = i + pieceNFrom;
			}

			GameObject newObject = getPiece( ni );
			newObject.name += i.ToString();

			ObjectFallSimple objFallSimple = newObject.AddComponent<ObjectFallSimple>();

			if ( startFromCenter )
			{
				// Here startPos only sets the flight direction, from the sprite's offset; the
				// piece itself starts at srcPos.
				Vector2 svc = getSprVector( newObject ).normalized;
				startPos = new Vector3( svc.x * 10f, svc.y * 10f, 0f );
			}
			else
			{
				// Integer ranges are used here; only the direction of this vector matters, since
				// it is normalized below.
				startPos = new Vector3( Random.Range( -100, 100 ), Random.Range( -100, 100 ), 0f );
				pos +=  startPos.normalized * Random.Range( 5, 40 );
				rot = Random.rotation;
				// Only the z and w components are kept, so the random turn is about the z axis.
				rot.x = rot.y = 0;
				scale = Random.Range( pieceScale / 2f, pieceScale );
			}

			newObject.transform.position = pos;

			if ( spin == SpinType.ROTATE )
			{
				if ( !startFromCenter )
				{
					newObject.transform.rotation = rot;
				}
				objFallSimple.addTorque( getTorqueSpeed() );
			}

			newObject.transform.parent = getParent();
			newObject.transform.localScale = gameObject.transform.localScale * scale;

			objFallSimple.addVelocity( startPos.normalized * Random.Range( pieceSpeed / 2, pieceSpeed ) );

			objFallSimple.spin = spin;
			objFallSimple.lifeTime = pieceLifeTime * ( 1f + Random.Range( -0.1f, 0.1f ) );
			objFallSimple.accelerationRate = 1000f;
		}
	}

	Vector3 getSprVector( GameObject obj )
	{
		Vector3 v = Vector3.zero;
		SpriteTextureMap2D sm = obj.GetComponent<SpriteTextureMap2D>();
		if ( sm != null )
		{
			v = sm.getOffset();
		}
		return v;
	}

	protected override void explode( Vector3 pos )
	{
		if ( Time.time - tapTime >= delay )
		{
			tapTime = Time.time;

			createCrashSprite( transform.position );

			generatePieces( pos );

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
		}
	}
}
