/*
 * Makes this object one explodable piece. Init adds a box collider if requested and none exists,
 * then configures an ObjectExplosion3D with the inherited piece settings. It registers
 * onExplodeAction, which reports full progress 1.0 through countAction. items holds only this
 * object.
 */
using UnityEngine;
using System.Collections;

public class ObjectBuildingSingle : ObjectBuilding
{
	public bool createCollider = true;

	protected override void Init()
	{
		if(createCollider && gameObject.GetComponent<Collider>() == null)
		{
			gameObject.AddComponent<BoxCollider>();
		}
		ObjectExplosion3D ex = gameObject.GetComponent<ObjectExplosion3D>();
		if(ex == null) ex = gameObject.AddComponent<ObjectExplosion3D>();
		if(explosionName != null) ex.explosionName = explosionName;
		// The piece settings are copied only when the component has no pieceName of its own.
		if(ex.pieceName == null)
		{
			ex.pieceName = pieceName;
			ex.pieceNFrom = pieceNFrom;
			ex.pieceNTo = pieceNTo;
		}
		ex.pieceNumber = pieceNumber;
		ex.pieceLifeTime = pieceLifeTime;
		ex.setOnExplodeAction(onExplodeAction);
		items = new ArrayList();
		items.Add(gameObject);
	}

	void onExplodeAction()
	{
		if(countAction != null) countAction(1.0f);
	}

	protected override bool isAudioPlay()
	{
		bool result = false; 
		if(GetComponent<AudioSource>() != null && GetComponent<AudioSource>().isPlaying)
		{
			result = true;
		}
		return result;
	}
}
