/*
 * Explodes by turning the object itself and all its descendants into falling pieces. getChildList
 * gathers the hierarchy. Each gathered object loses its other TouchObject components, gains
 * ObjectFallSimple, is moved under the root, and is sent away from this object's position.
 */
using UnityEngine;
using System.Collections;

public class ObjectExplosionChilds : ObjectExplosion
{
	ArrayList getChildList( GameObject obj )
	{
		// Returns null for a null object; otherwise a list that starts with obj and continues with
		// its descendants in depth-first order.
		ArrayList list = null;
		if ( obj != null )
		{
			list = new ArrayList();
			list.Add( obj );
			for ( int i = 0; i < obj.transform.childCount; i++ )
			{
				ArrayList childList = getChildList( obj.transform.GetChild( i ).gameObject );
				if ( childList != null )
				{
					for ( int j = 0; j < childList.Count; j++ )
					{
						list.Add( childList[j] );
					}
				}
			}
		}

		return list;
	}

	void clearObject( GameObject obj )
	{
		TouchObject[] objs = obj.GetComponents<TouchObject>();
		if ( objs != null )
		{
			for ( int i = 0; i < objs.Length; i++ )
			{
				// Keeps this component on its own object so it survives its own explosion.
				if ( objs[i].GetInstanceID() != GetInstanceID() )
				{
					Destroy( objs[i] );
				}
			}
		}
	}

	protected override void generatePieces( Vector3 srcPos )
	{
		ArrayList list = getChildList( gameObject );

		for ( int i = 0; i < list.Count; i++ )
		{
			GameObject obj = (GameObject)list[i];

			clearObject( obj );

			ObjectFallSimple fs = obj.AddComponent<ObjectFallSimple>();

			if ( spin == SpinType.ROTATE )
			{
				fs.addTorque( getTorqueSpeed() );
			}

			obj.transform.parent = getParent();

			Vector3 pos = ( obj.transform.position - transform.position ).normalized;
			// An object at the same position as this one, including this object itself, has no
			// direction, so a random direction in the XY plane is used instead.
			if ( pos.magnitude == 0f )
			{
				pos = new Vector3( Random.Range( -1f, 1f ), Random.Range( -1f, 1f ) ).normalized;
			}
			fs.addVelocity( pos * Random.Range( pieceSpeed / 2, pieceSpeed ) );

			fs.spin = spin;
			fs.lifeTime = pieceLifeTime * ( 1f + Random.Range( -0.1f, 0.1f ) );
			fs.accelerationRate = 1000f;
		}
	}

	protected override void explode( Vector3 pos )
	{
		if ( Time.time - tapTime >= delay )
		{
			tapTime = Time.time;

			createCrashSprite( transform.position );

			generatePieces( pos );
			// No toKill is set here, so the base Update_This never deletes this object.
			SendMessage( onExplodeMessage );

			if ( explodeOnTap )
			{
				if ( GetComponent<Collider>() != null )
				{
					GetComponent<Collider>().enabled = false;
				}
			}
		}
	}


}
