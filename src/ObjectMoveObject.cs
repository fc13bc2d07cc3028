/*
 * Moves a target object over a graph of nodes in response to arrow buttons. Start finds the
 * target, collects and sorts the node objects, and builds the graph from line descriptors naming
 * pairs of node indices. It then picks the node nearest this object as current and wires each
 * arrow's tap to onArrow. A tap chooses the neighbour in the arrow's direction and tweens the
 * target by the opposite offset. Arrow colliders stay disabled until the tween's completion
 * callback.
 */
using UnityEngine;
using System.Collections;

public class ObjectMoveObject : ObjBase {

	public string[] arrowNames;
	/// <summary>
	/// Each entry names two node indices separated by '-', ',' or a space, for example "0-1".
	/// </summary>
	public string[] linesNames;
	public string nodesContainerName = "nodes";
	
	public float moveSpeed = 1;
	public string objMoveName;
	
	private Node nodes;
	private GameObject [] objNodes;
	private GameObject objMove;
	private Node currNode;
	private TouchObject[] buttons;

	// Use this for initialization
	void Start () {
		objMove = GameObject.Find(objMoveName);
		
		objNodes = ObjBase.GetChilds(findWithNameDeep(nodesContainerName));
		objNodes = PUBLIC.SortByIndex(objNodes);
		
		// Must run before the GetNearestNode call, because it assigns nodes.
		createMesh(linesNames);
		
		currNode = nodes.GetNearestNode(transform.position);
		
		buttons = new TouchObject[arrowNames.Length];
		for (int i=0;i<buttons.Length;i++) {
			// A name that is not found yields a null entry in buttons.
			buttons[i] = createButton(arrowNames[i], onArrow);
		}
	}

	private TouchObject createButton(string buttonName, System.Action<int> action) {
		TouchObject to = null;
		
		GameObject obj = findWithNameDeep(buttonName);
		if (obj != null) {
			if (obj.GetComponent<Collider>() == null) 
				obj.AddComponent<BoxCollider>();

			to = obj.GetComponent<TouchObject>();
			if (to == null)
				to = obj.AddComponent<TouchObject>();
			
			// The callback receives an id, which getButton matches against GameObject instance
			// ids.
			to.onTapActionExternId = action;
		}
		return to;
	}
	
	/// <summary>
	/// Linear search over buttons by GameObject instance id; returns null when nothing matches.
	/// </summary>
	private TouchObject getButton(int id) {
		foreach(TouchObject to in buttons) {
			if (to.gameObject.GetInstanceID() == id)
				return to;
		}
		return null;
	}
	
	void onArrow(int id) {
		TouchObject obj = getButton(id);
		
		// The arrow's local position with y zeroed gives a horizontal direction.
		Vector3 dir = obj.transform.localPosition;
		dir.y = 0;

		Node node = currNode.GetNodeTo(dir, transform.localToWorldMatrix);
		if (node != null) {
			Vector3 delPos = node.point - currNode.point;
			
			// Duration is distance divided by speed: a 3-unit edge at moveSpeed 1.5 takes 2
			// seconds.
			float dt = (delPos).magnitude/moveSpeed;
			
			// The target moves opposite to the edge, so it shifts as if this object travelled from
			// currNode to node.
			Vector3 newPos = objMove.transform.position - delPos;

			iTween.MoveTo(objMove, iTween.Hash("position", newPos, 
									"time", dt, "easetype", "linear",
									"oncompletetarget", this.gameObject, "oncomplete", "onMoveComplete"));
			
			// All arrow colliders are disabled until onMoveComplete, so another tap cannot start
			// an overlapping tween.
			foreach(TouchObject tou in buttons) { tou.GetComponent<Collider>().enabled = false; }
			
			// currNode advances when the tween starts, not when it ends.
			currNode = node;
		}
	}
	
	void onMoveComplete() {
		foreach(TouchObject obj in buttons) { obj.GetComponent<Collider>().enabled = true; }
	}
	
	/// <summary>
	/// Linear nearest-node search by Euclidean distance; returns null for an empty node list.
	/// </summary>
	private Node getNearestNode(Vector3 pos) {
		Node nearest = null;
		float dist = float.MaxValue;
		
		Node[] nodeList = nodes.getNodeList();
		foreach(Node node in nodeList) {
			float d = (pos - node.point).magnitude;
			if (d<dist) {
				dist = d;
				nearest = node;
			}
		}
		
		return nearest;
	}
	
	/// <summary>
	/// Separators are tried in the order '-', ',', space, so "1-2,3" splits on '-' only. A string
	/// with none of them returns null.
	/// </summary>
	private string[] getIndexStrs(string str) {
		if (str.Contains("-")) return str.Split('-');
		if (str.Contains(",")) return str.Split(',');
		if (str.Contains(" ")) return str.Split(' ');
		return null;
	}
	
	private int[] getIndexes(string str) {
		string[] strs = getIndexStrs(str);
		if (strs==null) return null;
		
		int[] indexes = new int[strs.Length];
		// int.Parse throws on any part that is not an integer, such as an empty part.
		for(int j=0;j<strs.Length;j++) indexes[j] = int.Parse(strs[j]);
		
		return indexes;
	}
	
	/// <summary>
	/// Returns the first node object whose name yields the requested index through PUBLIC.getIndex,
	/// skipping null entries.
	/// </summary>
	private GameObject getObjNode(int index) {
		foreach(GameObject obj in objNodes) {
			if (obj!=null && PUBLIC.getIndex(obj.name)==index) {
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Node points are local to this transform, so both ends are mapped to world space before
	/// drawing a red debug line that lasts 10 seconds.
	/// </summary>
	private void outLine(Vector3 pointFrom, Vector3 pointTo) {
		Matrix4x4 o2w = transform.localToWorldMatrix;
		
		// [!]
		Vector3 p1 = o2w.MultiplyPoint(pointTo);
		Vector3 p2 = o2w.MultiplyPoint(pointFrom);
		
		Debug.DrawLine(p2, p1, Color.red, 10f);
	}
	
	/// <summary>
	/// Builds a pair of nodes, each linked to the other, and returns the first.
	/// </summary>
	private Node createLoopNode(Vector3 p1, string name1, Vector3 p2, string name2) {
		Node n2 = new Node(p2);
		Node n1 = new Node(p1, new Node[]{n2});
		n2.nodes = new Node[]{n1};
		
		n1.name = name1;
		n2.name = name2;
		
		return n1;
	}
	
	private void createMesh(string[] lineNames) {
		ArrayList nodeList = null;
		
		for(int i=0;i<lineNames.Length;i++) {
			// Only the first two indices of each descriptor are used.
			int [] indices = getIndexes(linesNames[i]);
			
			GameObject objNode_0 = getObjNode(indices[0]);
			GameObject objNode_1 = getObjNode(indices[1]);
			
			// [!]
			objNode_0.transform.parent = transform;
			// Reparenting under this transform makes the localPosition values below relative to
			// this object, matching the localToWorldMatrix used in outLine and onArrow.
			objNode_1.transform.parent = transform;
			
			Vector3 p0 = objNode_0.transform.localPosition;
			Vector3 p1 = objNode_1.transform.localPosition;

			Node newNode1 = null;
			Node newNode0 = null;
									
			// Endpoints are matched to existing nodes by exact position equality, so lines sharing
			// a point join into one graph.
			if (nodeList!=null) {
				foreach(Node node in nodeList) {	// find existing nodes
					if (node.point==p0) newNode0 = node;
					if (node.point==p1) newNode1 = node;
				}
				
				if (newNode1==null) newNode1 = new Node(p1, objNode_1.name);
				// Only a new first endpoint is added to nodeList; the second is reached through
				// its link and is collected later in buildNodes.
				if (newNode0==null)	{ newNode0 = new Node(p0, objNode_0.name); nodeList.Add(newNode0); }
				
				newNode0.addNode(newNode1);
				newNode1.addNode(newNode0);
			}
			else {
				nodeList = new ArrayList();
				
				newNode0 = new Node(p0, objNode_0.name);
				newNode1 = new Node(p1, objNode_1.name);
				
				newNode0.addNode(newNode1);
				newNode1.addNode(newNode0);
				
				nodeList.Add(newNode0);
			}
		}
		
		nodes = buildNodes(nodeList);
		
		Vector3 [] lines = nodes.collectLines();

		
		// collectLines returns endpoint pairs, so entries i*2 and i*2+1 form one segment.
		for(int i=0;i< lines.Length/2f;i++)
			outLine(lines[i*2+0],lines[i*2+1]);

		
	}

	/// <summary>
	/// If a node at the same point is already in list, the incoming node's links are added to it;
	/// otherwise the node itself is appended.
	/// </summary>
	private ArrayList addNode(ArrayList list, Node node) {
		Node newNode = null;
		
		if (list.Count>0) {
			for(int i=0;i<list.Count && newNode==null; i++) {
				Node n = list[i] as Node;
				if (n.point == node.point) newNode = n;
			}
		}
		
		if (newNode!=null) {
			newNode.addNodes(node.nodes);
		}
		else list.Add(node);
		
		return list;
	}
	
	/// <summary>
	/// Flattens the graph to one node per distinct point. Each listed node and its direct
	/// neighbours are merged by position, then every neighbour reference is pointed at the merged
	/// node for that point. Returns the first merged node, which comes from the first non-null
	/// entry of nodeList.
	/// </summary>
	private Node buildNodes(ArrayList nodeList) {
		
		ArrayList newList = new ArrayList();
		
		for(int i=0;i<nodeList.Count;i++) {
			if (nodeList[i]!=null) {
				
				Node node = nodeList[i] as Node;

				addNode(newList, node);
				for(int j=0;j<node.nodes.Length;j++) {
					addNode(newList, node.nodes[j]);
				}
				
			}
		}
		
		for(int i=0;i<newList.Count;i++) {
			Node node = newList[i] as Node;
			
			for(int j=0;j<node.nodes.Length;j++) {
				for(int k=0;k<newList.Count;k++) {
					Node newNode = newList[k] as Node;
					
					if (node.nodes[j].point == newNode.point)
						node.nodes[j] = newNode;
				}
			}
			
		}
		
		return newList[0] as Node;
	}
	
}
