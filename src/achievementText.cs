/*
 * Every frame, shows the latest label stored in AchievementAndGlobalVar.text with " achieved"
 * appended.
 */
using UnityEngine;
using UnityEngine.UI;

public class achievementText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Text>().text = AchievementAndGlobalVar.text + " achieved";
    }
}
