/*
 * Orbits a camera around the selected car using drag input. Each frame a yaw velocity decays
 * toward a small idle spin, and a drag adds to it and moves the camera's local height. The parent
 * is then turned by that velocity, and the camera looks at a point above the car. Android reads
 * the first touch; other platforms read the left mouse button.
 */
using UnityEngine;

public class CarRotateCamera : MonoBehaviour
{
	private GameObject target;

	/// <summary>
	/// Degrees added to the parent's yaw each frame, carried between frames as momentum.
	/// </summary>
	private float yAxisRotationalVelocity;

	/// <summary>
	/// True when the previous frame had a usable press, so touchLastUpdate holds a valid point to
	/// take a delta from.
	/// </summary>
	private bool goodTouchLastTick;

	private Vector3 touchLastUpdate = new Vector3(-1f, -1f);

	public float rollSpeed = 0.5f;

	public float hScrollSpeed = 20f;

	public float vScrollSpeed = 2f;

	public float newCameraLocalMin = 0.25f;

	public float newCameraLocalMax = 1.5f;

	/// <summary>
	/// Takes the car at carOrder from MainScreenSelectCar each time the camera is enabled.
	/// </summary>
	private void OnEnable()
	{
		target = MainScreenSelectCar.instance.CarsObj[MainScreenSelectCar.instance.carOrder];
	}

	private void Start()
	{
		Vector3 localEulerAngles = base.transform.localEulerAngles;
	}

	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Small velocities drift out toward magnitude 0.1, and larger ones are multiplied by
			// rollSpeed, so the spin settles near 0.1 per frame in its current direction. At 60
			// fps with the default rollSpeed of 0.5, a velocity of 0 goes to about -0.04, -0.08,
			// -0.12, then -0.06.
			if (yAxisRotationalVelocity <= 0f && yAxisRotationalVelocity > -0.1f)
			{
				yAxisRotationalVelocity -= Time.deltaTime * 2.5f;
			}
			else if (yAxisRotationalVelocity > 0f && yAxisRotationalVelocity < 0.1f)
			{
				yAxisRotationalVelocity += Time.deltaTime * 2.5f;
			}
			else
			{
				yAxisRotationalVelocity *= rollSpeed;
			}
			if (Input.touchCount > 0)
			{
				Vector2 position = Input.GetTouch(0).position;
				// A press in the bottom quarter of the screen never applies a delta, because the
				// flag is cleared before it is read.
				if (position.y < (float)Screen.height * 0.25f)
				{
					goodTouchLastTick = false;
				}
				// The first frame of a press only records its position, so a stale point causes no
				// jump.
				if (goodTouchLastTick)
				{
					// This branch uses fixed values of 20 and 2, so hScrollSpeed and vScrollSpeed
					// only affect the mouse branch.
					float touchHScrollSpeed = 20f;
					float touchVScrollSpeed = 2f;
					// A 54-pixel drag on a 1080-wide screen adds 54/1080*20 = 1 degree to the
					// velocity.
					float touchRotationDelta = (position.x - touchLastUpdate.x) / (float)Screen.width * touchHScrollSpeed;
					Vector3 touchRotation = new Vector3(0f, touchRotationDelta, 0f);
					yAxisRotationalVelocity += touchRotation.y;
					float touchHeightDelta = (position.y - touchLastUpdate.y) / (float)Screen.height * touchVScrollSpeed;
					// Dragging up lowers the camera, and the height is clamped to
					// newCameraLocalMin..newCameraLocalMax.
					Vector3 touchLocalPosition = base.transform.localPosition - new Vector3(0f, touchHeightDelta, 0f) * Time.deltaTime * 100f;
					touchLocalPosition.y = Mathf.Clamp(touchLocalPosition.y, newCameraLocalMin, newCameraLocalMax);
					base.transform.localPosition = touchLocalPosition;
				}
				touchLastUpdate = position;
				goodTouchLastTick = true;
			}
			else
			{
				goodTouchLastTick = false;
			}
			base.transform.parent.transform.rotation = Quaternion.Euler(0f, base.transform.parent.transform.rotation.eulerAngles.y + yAxisRotationalVelocity, 0f);
			// The aim point falls as the camera rises: local y 0.25 looks 0.46875 above the car,
			// and 1.5 looks 0.3125 above it.
			base.transform.LookAt(target.transform.position + new Vector3(0f, (1f - base.transform.localPosition.y * 0.25f) * 0.5f, 0f), Vector3.up);
			return;
		}
		if (yAxisRotationalVelocity <= 0f && yAxisRotationalVelocity > -0.1f)
		{
			yAxisRotationalVelocity -= Time.deltaTime * 2.5f;
		}
		else if (yAxisRotationalVelocity > 0f && yAxisRotationalVelocity < 0.1f)
		{
			yAxisRotationalVelocity += Time.deltaTime * 2.5f;
		}
		else
		{
			yAxisRotationalVelocity *= rollSpeed;
		}
		if (Input.GetMouseButton(0))
		{
			Vector2 mousePosition = Input.mousePosition;
			if (mousePosition.y < (float)Screen.height * 0.25f)
			{
				goodTouchLastTick = false;
			}
			if (goodTouchLastTick)
			{
				float mouseRotationDelta = (mousePosition.x - touchLastUpdate.x) / (float)Screen.width * hScrollSpeed;
				Vector3 mouseRotation = new Vector3(0f, mouseRotationDelta, 0f);
				yAxisRotationalVelocity += mouseRotation.y;
				float mouseHeightDelta = (mousePosition.y - touchLastUpdate.y) / (float)Screen.height * vScrollSpeed;
				Vector3 mouseLocalPosition = base.transform.localPosition - new Vector3(0f, mouseHeightDelta, 0f) * Time.deltaTime * 100f;
				mouseLocalPosition.y = Mathf.Clamp(mouseLocalPosition.y, newCameraLocalMin, newCameraLocalMax);
				base.transform.localPosition = mouseLocalPosition;
			}
			touchLastUpdate = mousePosition;
			goodTouchLastTick = true;
		}
		else
		{
			goodTouchLastTick = false;
		}
		base.transform.parent.transform.rotation = Quaternion.Euler(0f, base.transform.parent.transform.rotation.eulerAngles.y + yAxisRotationalVelocity, 0f);
		base.transform.LookAt(target.transform.position + new Vector3(0f, (1f - base.transform.localPosition.y * 0.25f) * 0.5f, 0f), Vector3.up);
	}
}
