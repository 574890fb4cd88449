using UnityEngine;

/// <summary>
/// A menu button for keyboard and gamepad navigation, on a GameObject named "&lt;NAME&gt;_MP". Each
/// direction has its own action; the add*Action helpers link two points both ways.
/// </summary>
public class MouseTabControlPoint : MonoBehaviour {
	public enum MOUSE_TAB_ACTIONS {
		UP,
		DOWN,
		LEFT,
		RIGHT
	}
	
	public MouseTabAction upAction;
	public MouseTabAction downAction;
	public MouseTabAction leftAction;
	public MouseTabAction rightAction;
	/// <summary>
	/// Points start enabled; screens switch off the ones that are locked.
	/// </summary>
	public bool isEnabled = true;
	
	public MouseTabAction GetAction(MOUSE_TAB_ACTIONS dir) {
		switch (dir) {
			case MOUSE_TAB_ACTIONS.UP: return upAction;
			case MOUSE_TAB_ACTIONS.DOWN: return downAction;
			case MOUSE_TAB_ACTIONS.LEFT: return leftAction;
			default: return rightAction;
		}
	}
	
	/// <summary>
	/// Down from a goes to b, and up from b back to a.
	/// </summary>
	public static void addDownAction(MouseTabControlPoint a, MouseTabControlPoint b) {
		a.downAction.target = b;
		b.upAction.target = a;
	}
	
	public static void addUpAction(MouseTabControlPoint a, MouseTabControlPoint b) {
		a.upAction.target = b;
		b.downAction.target = a;
	}
	
	public static void addRightAction(MouseTabControlPoint a, MouseTabControlPoint b) {
		a.rightAction.target = b;
		b.leftAction.target = a;
	}
}
