// NGUI stand-in: UIGrid lays its children out in cells; like NGUI's it repositions on Start and whenever it is enabled again, then disables itself.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public enum Arrangement {
		Horizontal,
		Vertical,
	}

	public enum Sorting {
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	// None keeps the children in the order they were added.
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	protected void Start() {
		Reposition();
		enabled = false;
	}

	protected void Update() {
		Reposition();
		enabled = false;
	}

	// The children that the grid lays out, in layout order.
	public List<Transform> GetChildList() {
		Transform t = transform;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) {
				children.Add(child);
			}
		}
		// OrderBy is stable, so equal keys keep their order.
		switch (sorting) {
			case Sorting.Alphabetic:
				return children.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
			case Sorting.Horizontal:
				return children.OrderBy(c => c.localPosition.x).ToList();
			case Sorting.Vertical:
				return children.OrderBy(c => -c.localPosition.y).ToList();
		}
		return children;
	}

	public Transform GetChild(int index) {
		List<Transform> children = GetChildList();
		return index < children.Count ? children[index] : null;
	}

	public void Reposition() {
		int x = 0;
		int y = 0;
		foreach (Transform t in GetChildList()) {
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
	}
}
