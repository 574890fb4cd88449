using UnityEngine;

/// <summary>
/// What one direction of a MouseTabControlPoint does: move the focus to target, or, when there is
/// no target and invokeWithoutTarget is set, call methodToInvoke on scriptWithMethodToInvoke.
/// </summary>
public class MouseTabAction {
	public MouseTabControlPoint target;
	public bool invokeWithoutTarget;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
}
