/*
 * Lets the user drag the object within a rectangle around its base position and, when backForceOn
 * is set, glides it back after release. Start builds dragRect from the dragDXY half-extents and
 * can offset the start randomly inside it. onSlideAction moves the object by the slide delta,
 * clamped to the rectangle. Update_This detects the end of a drag through isSlideID, runs the
 * return motion and sends onBackMessage on arrival.
 */
using UnityEngine;

public class ObjectDrag : TouchObject {
	
	public bool randomStartPlace;
	/// <summary>
	/// The huge default leaves dragging effectively unbounded; setting both to zero keeps the
	/// dragRect set in the inspector.
	/// </summary>
	public Vector2 dragDXY = new Vector2(10000000000, 10000000000);
	public Rect dragRect = new Rect(0, 0, 0, 0);
	public bool backForceOn = true;
	public string onBackMessage;
	
	private bool isDrag;
	private bool isBack;
	private Vector3 lastObjPos;
	private Vector3 basePosition = Vector3.zero;
	private float dragDist = 1;

	void Start()
	{
		if(dragDXY.x != 0 || dragDXY.y != 0)
		{
			dragRect.xMin = -dragDXY.x;
			dragRect.xMax =  dragDXY.x;
			dragRect.yMin = -dragDXY.y;
			dragRect.yMax =  dragDXY.y;
		}
		
		Vector3 startPlace = Vector3.zero;
		if(randomStartPlace)
		{
			startPlace = new Vector3(Random.Range(dragRect.xMin, dragRect.xMax), Random.Range(dragRect.yMin, dragRect.yMax), 0);
		}
		basePosition = transform.position;
		transform.position = basePosition + startPlace;
	}
	
	protected override void Update_This()
	{
		// Being more than 2 units from the base counts as dragging even without a tap. This check
		// is skipped when the base is the world origin.
		if(!isBack && !isDrag && basePosition.magnitude > 0 && (transform.position - basePosition).magnitude > 2) isDrag = true;
		if(!isSlideID(this.gameObject.GetInstanceID()) && isDrag)
		{
			if(backForceOn) isBack = true;
			isDrag = false;
			// The distance at release is recorded, with a minimum of 20, to scale the return
			// steps.
			dragDist = getDragDist();
		}
		if(isBack && !isDrag)
		{
			Vector3 dist = basePosition - transform.position;
			if(dist.magnitude > 10)
			{
				// Each step is proportional to the remaining distance. Released 100 away, steps go
				// 20, 16, 12.8 and so on, snapping home once within 10.
				float force = 20 * dist.magnitude / dragDist;
				transform.position += dist.normalized * force;
			}
			else
			{
				transform.position = basePosition;
				isBack = false;
				isDrag = false;
				if(onBackMessage != null && onBackMessage.Length > 0)
				{
					SendMessage(onBackMessage);
				}
			}
		}
	}
	
	protected override void onTapAction()
	{
		if(!isDrag)
		{
			isDrag = true;
			lastObjPos = transform.position;
		}
	}
	
	protected override void onSlideAction(Vector2 delta)
	{
		isDrag = true;
		Vector3 v = transform.position + (Vector3)delta;
		// The position is clamped to the rectangle, e.g. base x 0, xMax 50 and a new x of 70 give
		// 50.
		v.x = Mathf.Max(Mathf.Min(v.x, basePosition.x + dragRect.xMax), basePosition.x + dragRect.xMin);
		v.y = Mathf.Max(Mathf.Min(v.y, basePosition.y + dragRect.yMax), basePosition.y + dragRect.yMin);
		v.z = transform.position.z;
		transform.position = v;
	}
	
	float getDragDist()
	{
		return Mathf.Max(20, (transform.position - basePosition).magnitude);
	}

	public Vector3 getBasePosition()
	{
		return basePosition;
	}
	
	public void setBasePosition(Vector3 basePosition)
	{
		this.basePosition = basePosition;
	}
	
	public bool IsDrag()
	{
		return isDrag;
	}
	
	public bool IsBack()
	{
		return isBack;
	}
}
