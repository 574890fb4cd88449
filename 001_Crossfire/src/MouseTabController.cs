using UnityEngine;

/// <summary>
/// Lives on the GameManager object and holds the focused menu point, which directional input
/// moves along the points' actions.
/// </summary>
public class MouseTabController : MonoBehaviour {
	public MouseTabControlPoint activePoint;
	
	void Update() {
	}
}
