using UnityEngine;

public class Challenge3 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Once all child cards are gone, Challenge4 loads.
        if(transform.childCount == 0)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Challenge4");
        }   
    }
}
