/*
 * Orbits a camera around target by turning its parent about the world Y axis with a spin velocity,
 * moving the camera up or down on vertical drag, and aiming it just above the target each frame.
 * Android reads the first touch; other platforms read the left mouse button.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
	public GameObject target;
	
	Vector3 touchLastUpdate = new Vector3(-1, -1, 0);
	/// <summary>
	/// Degrees added to the parent's Y rotation each frame.
	/// </summary>
	float yAxisRotationalVelocity;
	/// <summary>
	/// False on the first frame of a press, so that frame only records the position and no jump
	/// comes from a stale touchLastUpdate.
	/// </summary>
	bool goodTouchLastTick;
	Vector2 touchPos;

	void Start() {}
	
	void Update()
	{

		// Values within 0.1 of zero are pushed away from zero and larger ones shrink by 10% per
		// frame, so the spin settles near ±0.1 degree per frame instead of stopping.
		if (yAxisRotationalVelocity <= 0 && yAxisRotationalVelocity > -0.1f) {
			yAxisRotationalVelocity -= Time.deltaTime * 2.5f; 
		}else if(yAxisRotationalVelocity > 0 && yAxisRotationalVelocity < 0.1f){
			yAxisRotationalVelocity += Time.deltaTime * 2.5f; 
		}else{
			yAxisRotationalVelocity = yAxisRotationalVelocity * 0.9f;
		}
		if(Application.platform==RuntimePlatform.Android){
			if (Input.touchCount > 0)
			{
				touchPos = Input.GetTouch(0).position;
				
				// A press in the bottom quarter of the screen moves nothing, though its position
				// is still recorded.
				if (touchPos.y < Screen.height * 0.25f)
					goodTouchLastTick = false;
				
				if (goodTouchLastTick) {
					float goalHorz = 20f;
					float goalVert = 2f;
					// Horizontal drag, as a fraction of screen width times 20, adds to the spin:
					// 54 pixels on a 1080-wide screen adds 1 degree per frame.
					float touchMotionX = (touchPos.x - touchLastUpdate.x) / Screen.width * goalHorz;
					Vector3 rotationX = new Vector3(0, touchMotionX, 0);
					
					yAxisRotationalVelocity += rotationX.y; 
					
					float touchMotionY = (touchPos.y-touchLastUpdate.y) / Screen.height * goalVert;
					Vector3 moveY=new Vector3(0, touchMotionY, 0);
					
					Vector3 localPos=transform.localPosition-moveY*Time.deltaTime*100.0f;
					// Dragging up lowers the camera, and its local height is clamped to 0.1–0.5.
					localPos.y=Mathf.Clamp(localPos.y, 0.1f,0.5f);
					transform.localPosition=localPos;
				}
				touchLastUpdate = touchPos;
				goodTouchLastTick = true;
			}
			else {
				goodTouchLastTick = false;
			}
			
			
			// Only the Y angle is kept, so the parent never tilts.
			transform.parent.transform.rotation = Quaternion.Euler(0, transform.parent.transform.rotation.eulerAngles.y + yAxisRotationalVelocity, 0);
			
			transform.LookAt(target.transform.position+new Vector3(0,0.1f,0), Vector3.up);
		}else{

			if (Input.GetMouseButton (0)) {
				touchPos = Input.mousePosition;
				
				if (touchPos.y < Screen.height * 0.25f)
					goodTouchLastTick = false;
				
				if (goodTouchLastTick) {
					float goalHorz = 20f;
					float goalVert = 2f;
					float touchMotionX = (touchPos.x - touchLastUpdate.x) / Screen.width * goalHorz;
					Vector3 rotationX = new Vector3 (0, touchMotionX, 0);
					
					yAxisRotationalVelocity += rotationX.y; 
					
					float touchMotionY = (touchPos.y - touchLastUpdate.y) / Screen.height * goalVert;
					Vector3 moveY = new Vector3 (0, touchMotionY, 0);
					
					Vector3 localPos = transform.localPosition - moveY * Time.deltaTime * 100.0f;
					localPos.y = Mathf.Clamp (localPos.y, 0.1f, 0.5f);
					transform.localPosition = localPos;
				}
				touchLastUpdate = touchPos;
				goodTouchLastTick = true;
			} else {
				goodTouchLastTick = false;
			}			
			transform.parent.transform.rotation = Quaternion.Euler (0, transform.parent.transform.rotation.eulerAngles.y + yAxisRotationalVelocity, 0);			
			transform.LookAt (target.transform.position+new Vector3(0,0.1f,0), Vector3.up);
		}
	}
}
