/*
 * The Escape key clicks testButton when type is 0 and quits the application when type is 1; other
 * type values ignore the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class backButtonHandler : MonoBehaviour
{
    public int type;
    public Button testButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(type == 0 && Input.GetKeyDown(KeyCode.Escape))
        {
            testButton.onClick.Invoke();
        }
        if(type == 1 && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
