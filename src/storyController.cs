/*
 * Advances a story animator through the states "story - 1" to "story - 4". The fifth call to next,
 * or a call to skip, loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class storyController : MonoBehaviour
{

    int index;
    // Start is called before the first frame update
    void Start()
    {
        index = 0;
    }

    public void next(){
        index +=1;
        if (index == 5){
            skip();
            return;
        }
        string state = "story - " + index.ToString();
        GetComponent<Animator>().Play(state);
    }
    
    public void skip(){
        SceneManager.LoadScene("Main");
    }
}
