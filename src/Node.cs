/*
 * Models a graph of points. Each Node holds a position, an optional name and an array of links to
 * other nodes, and these links may form cycles. Searching, listing and line collection walk the
 * links depth-first from a start node. They record visited nodes in a throwaway Node whose nodes
 * array acts as the visited list, so a cycle ends the walk instead of recursing forever. findNode,
 * findNodes and GetNodeList also count calls in a static counter that their public entry points
 * reset, and they abort past 1000 steps. GetNearestNode and GetNodeTo pick one node by distance or
 * by direction.
 */
using System;
using System.Collections;
using UnityEngine;

public class Node
{
	public Vector3 point; 
	/// <summary>
	/// Outgoing links; null means none.
	/// </summary>
	public Node[] nodes;
	public string name;

	public Node(Vector3 point, string name) {
		this.point=point;
		this.name=name;
	}

	public Node(Vector3 point) {
		this.point=point;
	}

	public Node(Vector3 point, Node[] nodes) {
		this.point=point;
		this.nodes=nodes;
	}

	//////////////
	// Collect
	//////////////
	public bool hasNode(Node node) {
		// Nodes are compared by reference, so a different Node at the same point does not match.
		if (node==null) return false;
		if (nodes!=null) {
			foreach (Node n in nodes) {
				if (n==node) {
					return true;
				}
			}
		}
		return false;
	}

	public bool hasNode(Vector3 point) {
		if (nodes!=null) {
			foreach (Node n in nodes) {
				// Unity's Vector3 == treats nearly equal vectors as equal.
				if (n!=null&&n.point==point) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// When there are no links yet, the given array is adopted as is, duplicates included.
	/// Otherwise only entries not already linked by reference are appended in order, e.g. {A,B}
	/// plus {B,C} gives {A,B,C}. Null entries are appended, because hasNode(null) is false.
	/// </summary>
	public void addNodes(Node[] nodeList) {
		if (nodeList!=null) {
			if (nodes==null) {
				nodes = nodeList;
			} else {
				ArrayList collect = new ArrayList();
				for (int i=0; i<nodeList.Length; i++) {
					if (!hasNode(nodeList[i])) {
						collect.Add(nodeList[i]);
					}
				}
				if (collect.Count>0) {
					Node[] oldNodes = nodes;
					nodes = new Node[ oldNodes.Length + collect.Count];
					oldNodes.CopyTo(nodes, 0);
					for (int n=0; n<collect.Count; n++) {
						nodes[oldNodes.Length+n] = (Node)collect[n];
					}
				}
			}
		}
	}

	public void addNode(Node node) {
		if (node!=null) {
			addNodes( new Node[] { node });
		}
	}

	public Node findNode(Vector3 point) {
		searchSteps = 0;
		return Node.findNode(this, point);
	}

	/// <summary>
	/// Depth-first search that returns the first reachable node whose point equals the target, or
	/// null.
	/// </summary>
	static private Node findNode(Node enterNode, Vector3 point, Node passedNodes) {
		searchSteps++;
		if (searchSteps>1000) {
			Debug.LogError("Node: overcycling!");
			return null;
		}
		if (passedNodes!=null) {
			// A node already visited yields null, so a node reachable by two paths is explored
			// only once.
			foreach(Node n in passedNodes.nodes) {
				if (n==enterNode) {
					return null; // зашли в цикл
				}
			}
			passedNodes.addNode(enterNode);
		} else {
			// The first call creates the visited-list holder at the origin; it is never linked
			// into the graph.
			passedNodes = new Node(Vector3.zero,new Node[] { enterNode });
		}
		if (enterNode.point==point) {
			return enterNode;
		}
		if (enterNode.nodes!=null) {
			foreach(Node n in enterNode.nodes) {
				Node nn = Node.findNode(n, point, passedNodes);
				if (nn!=null) {
					return nn;
				}
			}
		}
		return null;
	}

	static public Node findNode(Node enterNode, Vector3 point) {
		searchSteps = 0;
		return Node.findNode(enterNode, point, null);
	}

	public Vector3[] collectLines() {
		return Node.collectLines(this, null);
	}

	/// <summary>
	/// Returns endpoint pairs, one pair per link, followed by the pairs of each linked node. A node
	/// with no links returns null. For a two-way link A&lt;-&gt;B this gives [A,B,B,A]: A adds A-B,
	/// then B adds B-A, and the walk back into A stops as visited.
	/// </summary>
	static private Vector3[] collectLines(Node node, Node passedNodes) {
		if (node==null||node.nodes==null) return null;
		if (passedNodes!=null&&passedNodes.hasNode(node)) { // зашли в цикл
			return null;
		} else if (passedNodes!=null) {
			passedNodes.addNode(node);
		} else {
			passedNodes = new Node(Vector3.zero, new Node[] { node });
		}

		Vector3[] line = new Vector3[node.nodes.Length*2];
		for (int i=0; i<node.nodes.Length; i++) {
			line[i*2] = node.point;
			line[i*2+1] = node.nodes[i].point;
		}

		ArrayList collect = new ArrayList();
		for (int i=0; i<node.nodes.Length; i++) {
			collect.Add(collectLines(node.nodes[i],passedNodes));
		}
		if (collect.Count>0) {
			for (int n=0; n<collect.Count; n++) {
				Vector3[] vs = (Vector3[])collect[n];
				if (vs!=null) {
					Vector3[] oldLine = line;
					line = new Vector3[ oldLine.Length + vs.Length];
					oldLine.CopyTo(line, 0);
					vs.CopyTo(line,oldLine.Length);
				}
			}
		}

		return line;
	}

	public Node[] findNodes(Vector3 point) {
		return this.findNodes(point,0);
	}

	public Node[] findNodes(Vector3 point, float precision) {
		searchSteps = 0;
		return Node.findNodes(this, point,null,precision);
	}

	/// <summary>
	/// A zero distance allows only equal points; otherwise points within maxDist match, e.g. 0.3
	/// apart with 0.5 precision.
	/// </summary>
	static private bool isNearPoints(Vector3 p1, Vector3 p2, float maxDist) {
		if (maxDist==0&&p1==p2) return true;
		if ((p2-p1).magnitude<=maxDist) return true;
		return false;
	}

	/// <summary>
	/// Collects every reachable match. A matching node is returned alone without searching past it,
	/// results from branches are joined in order, and null means no match.
	/// </summary>
	static private Node[] findNodes(Node enterNode, Vector3 point, Node passedNodes,float precision) {
		searchSteps++;
		if (searchSteps>1000) {
			Debug.LogError("Node: overcycling!");
			return null;
		}
		if (passedNodes!=null) {
			foreach(Node n in passedNodes.nodes) {
				if (n==enterNode) {
					return null; // зашли в цикл
				}
			}
			passedNodes.addNode(enterNode);
		} else {
			passedNodes = new Node(Vector3.zero,new Node[] { enterNode });
		}
		if (Node.isNearPoints(enterNode.point, point, precision)) {
			return new Node[]{ enterNode };
		}
		Node[] outNodes = null;
		if (enterNode.nodes!=null) {
			foreach(Node n in enterNode.nodes) {
				Node[] nn = Node.findNodes(n, point, passedNodes, precision);
				if (nn!=null) {
					if (outNodes!=null) {
						Node[] oldNodes = outNodes;
						outNodes = new Node[ oldNodes.Length + nn.Length];
						oldNodes.CopyTo(outNodes, 0);
						nn.CopyTo(outNodes, oldNodes.Length);
					} else {
						outNodes = nn;
					}
				}
			}
		}
		return outNodes;
	}

	static private Node[] findNodes(Node enterNode, Vector3 point, Node passedNodes) {
		return Node.findNodes(enterNode, point, passedNodes, 0f);
	}

	static public Node[] findNodes(Node enterNode, Vector3 point) {
		searchSteps = 0;
		return Node.findNodes(enterNode, point, null);
	}

	public Node[] getNodeList() {
		return Node.GetNodeList(this);
	}
	static public Node[] GetNodeList(Node enterNode) {
		searchSteps = 0;
		return Node.GetNodeList(enterNode, null);
	}
	/// <summary>
	/// Lists reachable nodes in depth-first pre-order with the start node first. Branches cut off
	/// by the visited check or the step limit add nothing.
	/// </summary>
	static private Node[] GetNodeList(Node enterNode, Node passedNodes) {
		searchSteps++;
		if (searchSteps>1000) {
			Debug.LogError("Node: overcycling!");
			return null;
		}
		if (passedNodes!=null) {
			foreach(Node n in passedNodes.nodes) {
				if (n==enterNode) {
					return null; // зашли в цикл
				}
			}
			passedNodes.addNode(enterNode);
		} else {
			passedNodes = new Node(Vector3.zero,new Node[] { enterNode });
		}
		Node[] outNodes = new Node[]{ enterNode };
		if (enterNode.nodes!=null) {
			foreach(Node n in enterNode.nodes) {
				Node[] nn = Node.GetNodeList(n, passedNodes);
				if (nn!=null) {
					if (outNodes!=null) {
						Node[] oldNodes = outNodes;
						outNodes = new Node[ oldNodes.Length + nn.Length];
						oldNodes.CopyTo(outNodes, 0);
						nn.CopyTo(outNodes, oldNodes.Length);
					} else {
						outNodes = nn;
					}
				}
			}
		}
		return outNodes;
	}

	public Node GetNearestNode(Vector3 pos) {
		return Node.GetNearestNode(this, pos);
	}

	/// <summary>
	/// Only a strictly smaller distance replaces the current best, so on a tie the node listed
	/// first wins.
	/// </summary>
	static public Node GetNearestNode(Node nodes, Vector3 pos) {
		Node n = null;
		float dist = float.MaxValue;
		Node[] nets = nodes.getNodeList();
		foreach(Node nd in nets) {
			float subDist = (pos-nd.point).magnitude;
			if (subDist<dist) {
				dist = subDist;
				n = nd;
			}
		}
		return n;
	}

	public Vector3[] CollectAxis(Matrix4x4 matrix) {
		return Node.CollectAxis(this, matrix);
	}
	/// <summary>
	/// Returns, for each link in order, the vector from the transformed node point to the
	/// transformed neighbour point, e.g. (0,0,0) to (1,0,2) under identity gives (1,0,2). It
	/// returns null when there are no links. The index matches nodes, which GetNodeTo relies on.
	/// </summary>
	static public Vector3[] CollectAxis(Node node, Matrix4x4 matrix) {
		Vector3[] collects = null;
		if (node!=null&&node.nodes!=null&&node.nodes.Length>0) {

			collects = new Vector3[node.nodes.Length];
			Vector3 point = node.point;
			point = matrix.MultiplyPoint(point);
			for (int i=0; i<node.nodes.Length; i++) {
				Vector3 pointNode = node.nodes[i].point;
				pointNode = matrix.MultiplyPoint(pointNode);
				collects[i] = pointNode-point;
			}
		}
		return collects;
	}
	public Node GetNodeTo(Vector3 dir, Matrix4x4 matrix) {
		Node node = null;
		Vector3[] axis = this.CollectAxis(matrix);
		float maxLength = 0f;
		if (axis!=null) {
			for (int n=0; n<axis.Length; n++) {
				Vector3 ax = axis[n];
				// The projection length is how far dir reaches along this link.
				Vector3 proj = Vector3.Project(dir, ax.normalized);
				float length = proj.magnitude;
				// A projection pointing against the link scores zero. So with dir (1,0,0) and
				// links (2,0,0) and (-1,0,0), the first link is chosen.
				if ((proj.normalized+ax.normalized).magnitude<(proj.normalized-ax.normalized).magnitude) {
					length = 0f;
				}
				// Only a score above zero can win, so null is returned when no link points along
				// dir.
				if (length>maxLength) {
					maxLength = length;
					node = this.nodes[n];
				}
			}
		}
		return node;
	}

	/// <summary>
	/// Linked nodes are shown by name, null links as NULL, and no links at all as none.
	/// </summary>
	public String ToString() {
		String ss = "none";
		if (nodes!=null) {
			ss = "{";
			for (int i=0; i<nodes.Length; i++) {
				if (nodes[i]!=null) {
					ss = ss+nodes[i].name+" ";
				} else {
					ss += "NULL ";
				}
			}
			ss += "}";
		}
		return "[name="+name+", point="+point.ToString()+", nodes="+ss+"]";
	}

	/// <summary>
	/// Shared by every Node and every walk; the public entry points reset it before recursing.
	/// </summary>
	private static float searchSteps = 0;
}
