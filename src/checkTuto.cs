using UnityEngine;

public class checkTuto : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only a stored 4 skips the tutorial. An unset key reads 0, so the tutorial shows.
        if(PlayerPrefs.GetInt("first") == 4)
            UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
        else
            UnityEngine.SceneManagement.SceneManager.LoadScene("Tuto");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
