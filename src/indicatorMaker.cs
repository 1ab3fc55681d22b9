using UnityEngine;

public class indicatorMaker : MonoBehaviour
{
    public GameObject arrowPrefabs;
    public static GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        target = null;
    }

    // Update is called once per frame
    void Update()
    {
        if(target != null)
        {
            GameObject t = target;
            target = null;
            GameObject arrow = Instantiate(arrowPrefabs, transform.position, transform.rotation);
            arrow.transform.SetParent(this.transform);
            arrow.transform.localScale = new Vector3(1, 1, 1);
            arrow.GetComponent<indicatorHandler>().target = t;
        }
    }
    
}
