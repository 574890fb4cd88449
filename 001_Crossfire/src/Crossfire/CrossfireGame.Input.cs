using UnityEngine;
using System.Collections;

namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// The Xperia Play gamepad is slid out: menus are driven by keys and the mouse-tab points.
		/// </summary>
		public bool PSPhoneSlided
		{
			get { return psPhoneSlided; }
			set { psPhoneSlided = value; }
		}

		/// <summary>
		/// Runs first in the constructor: the touch and control state and the button arrays, which
		/// nothing else allocates.
		/// </summary>
		public void InitInput()
		{
			touch.Initialize();
			control_options.Initialize();
			button_last_state = new bool[6];
			buttons = new Rect[6];
			buttons_center = new Vector2[6];
			buttons_active = new int[(int)ButtonList.NUM_BUTTONS];
		}

		/// <summary>
		/// Reads this frame's touches, mouse, keys and tilt into touch, buttons_active, the stick
		/// flags and mouse_position. Called every frame before the state switch.
		/// </summary>
		public void UpdateTouch()
		{
		}

		/// <summary>
		/// Lays out buttons and buttons_center for control_options.button_type.
		/// </summary>
		public void SetButtons()
		{
		}

		/// <summary>
		/// A rectangle centred on center with half-size sx by sy, like the RectButton helpers.
		/// </summary>
		public Rect RectButtonVirtual(Vector2 center, float sx, float sy)
		{
			return new Rect(center.x - sx, center.y - sy, sx * 2, sy * 2);
		}

		/// <summary>
		/// Coroutine that keeps PSPhoneSlided in step with the device configuration.
		/// </summary>
		public IEnumerator CheckForPhoneSlidedStatus()
		{
			yield break;
		}

		/// <summary>
		/// Links currentConfig to the Android activity's configuration.
		/// </summary>
		public static void InitAndroidConfigLink()
		{
		}
	}
}
