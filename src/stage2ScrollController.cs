/*
 * Pans and zooms an orthographic camera from touch input. Dragging one finger moves the camera
 * opposite to the finger within fixed bounds. A two-finger pinch changes orthographicSize, which
 * is kept roughly between 5 and 7.
 */
using UnityEngine;

public class stage2ScrollController : MonoBehaviour
{
    public GameObject objCamera;
    public string dir;
    bool ispressed;
    float touchesPrevPosDiff;
    float touchesCurPosDiff;
    float zoomMod;

    Vector2 firstTouchPrevPos;
    Vector2 secondTouchPrevPos;
    public float zoomModSpd;
    Vector2 mousePrev;
    // Start is called before the first frame update
    void Start()
    {
        // Start replaces whatever value the inspector set.
        zoomModSpd = 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(Input.touchCount == 1)
	        {
		        if(Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    
			        Vector2 delta = Input.GetTouch(0).deltaPosition;
			        // The delta is negated so the view follows the finger and scaled by 0.4 and
			        // deltaTime: a 50-pixel move in 0.02 s shifts the camera 0.4 units.
			        objCamera.transform.Translate(-delta.x*.4f * Time.deltaTime, -delta.y * .4f * Time.deltaTime, 0);
                    
                }
	        }
        // The clamp runs every frame whatever the touch count. It keeps x in [-5.7, 0] and y in
        // [0, 5.7] and pins z at -10.
        objCamera.transform.position = new Vector3(
            Mathf.Clamp(objCamera.transform.position.x, -5.7f , 0),
            Mathf.Clamp(objCamera.transform.position.y, 0, 5.7f),
            Mathf.Clamp(objCamera.transform.position.z, -10,-10)
        );

        //zoom in zoom out
        if (Input.touchCount == 2)
        {
            Touch firstTouch = Input.GetTouch(0);
            Touch secondTouch = Input.GetTouch(1);

            firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
            secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;

            // Finger distance before and after this frame's movement: a shrinking distance
            // increases the size, which zooms out.
            touchesPrevPosDiff = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
            touchesCurPosDiff = (firstTouch.position - secondTouch.position).magnitude;

            // Two fingers moving 10 pixels in opposite directions give 20 × 0.01 = 0.2. The limit
            // is checked before adding, so 6.9 can become 7.1.
            zoomMod = (firstTouch.deltaPosition - secondTouch.deltaPosition).magnitude * zoomModSpd;
            if (touchesPrevPosDiff > touchesCurPosDiff && objCamera.GetComponent<Camera>().orthographicSize < 7)
                objCamera.GetComponent<Camera>().orthographicSize += zoomMod;
 
            if (touchesPrevPosDiff < touchesCurPosDiff && objCamera.GetComponent<Camera>().orthographicSize > 5)
                objCamera.GetComponent<Camera>().orthographicSize -= zoomMod;
        }
    }
    private Vector2 GetWorldPos(){
        return objCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
    }

    private Vector2 GetWorldPosFing(int id){
        return objCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(id).position);
    }
}
