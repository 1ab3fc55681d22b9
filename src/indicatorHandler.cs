/*
 * Moves an arrow toward its target at 4 units per second and keeps it inside a box of ±7 by ±3.9
 * in its parent's space. The arrow is destroyed shortly after it arrives, or 20 seconds after it
 * starts.
 */
using System.Collections;
using UnityEngine;

public class indicatorHandler : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target.transform.position, 4 * Time.deltaTime);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

        // flag marks a frame in which clamping moved the arrow, so a target outside the box never
        // counts as reached.
        bool flag = false;
        if (transform.localPosition.x > 7)
        {
            transform.localPosition = new Vector3(7, transform.localPosition.y, transform.localPosition.z);
            flag = true;
        }
        if (transform.localPosition.x < -7)
        {
            transform.localPosition = new Vector3(-7, transform.localPosition.y, transform.localPosition.z);
            flag = true;
        }
        if (transform.localPosition.y > 3.9f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 3.9f, transform.localPosition.z);
            flag = true;
        }
        if (transform.localPosition.y < -3.9f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, -3.9f, transform.localPosition.z);
            flag = true;
        }
        // Every frame within 0.2 of the target starts another 0.5-second timer, and the first
        // timer to finish destroys the arrow.
        if (Vector2.Distance(transform.position, target.transform.position) < 0.2f && !flag)
        {
            StartCoroutine(waitfor(0.5f));
        }
        // A new 20-second timer starts every frame; the one started on the first frame finishes
        // first and ends the arrow.
        StartCoroutine(waitfor(20f));
    }
    IEnumerator waitfor(float sec)
    {
        yield return new WaitForSeconds(sec);
        Destroy(this.gameObject);
    }
}
