using UnityEngine;

/// <summary>
/// Lives on the GameManager object and holds the focused menu point, which directional input
/// moves along the points' actions.
/// </summary>
public class MouseTabController : MonoBehaviour {
	public MouseTabControlPoint activePoint;
	
	/// <summary>
	/// The stick's direction in the last frame, so that a held stick moves the focus once, like a key.
	/// </summary>
	private MouseTabControlPoint.MOUSE_TAB_ACTIONS? last_stick;
	
	/// <summary>
	/// One step per press of an arrow key (the Xperia Play d-pad sends these) or push of the stick.
	/// A positive "Vertical" axis is down, as CrossfireGame.GetDown reads it. A screen that steers
	/// by itself sets activePoint to null, and then nothing moves here.
	/// </summary>
	void Update() {
		float h = Input.GetAxisRaw("Horizontal"), v = Input.GetAxis("Vertical");
		MouseTabControlPoint.MOUSE_TAB_ACTIONS? stick = null;
		if (v < -0.5f) stick = MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP;
		else if (v > 0.5f) stick = MouseTabControlPoint.MOUSE_TAB_ACTIONS.DOWN;
		else if (h < -0.5f) stick = MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT;
		else if (h > 0.5f) stick = MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT;
		MouseTabControlPoint.MOUSE_TAB_ACTIONS? dir = (stick != last_stick) ? stick : null;
		last_stick = stick;
		
		if (Input.GetKeyDown(KeyCode.UpArrow)) dir = MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP;
		else if (Input.GetKeyDown(KeyCode.DownArrow)) dir = MouseTabControlPoint.MOUSE_TAB_ACTIONS.DOWN;
		else if (Input.GetKeyDown(KeyCode.LeftArrow)) dir = MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT;
		else if (Input.GetKeyDown(KeyCode.RightArrow)) dir = MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT;
		
		if (dir != null && activePoint != null)
			Follow(activePoint.GetAction(dir.Value));
	}
	
	/// <summary>
	/// Moves the focus to the action's target. A disabled target (a locked item) counts as none:
	/// then an action that invokes without a target calls its method instead, such as
	/// GameManager.ScrollRight from the last chapter of a page.
	/// </summary>
	void Follow(MouseTabAction action) {
		if (action.target != null && action.target.isEnabled)
			activePoint = action.target;
		else if (action.invokeWithoutTarget && action.scriptWithMethodToInvoke != null)
			action.scriptWithMethodToInvoke.SendMessage(action.methodToInvoke);
	}
}
