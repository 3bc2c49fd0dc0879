using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreCardsTuto : MonoBehaviour
{
    public GameObject doo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires only if this object has a collider.
    /// </summary>
    void OnMouseDown()
    {
        StartCoroutine(goToGame());
    }

    IEnumerator goToGame()
    {
        doo.SetActive(true);
        // Stores the 4 that checkTuto reads, so later launches skip the tutorial.
        PlayerPrefs.SetInt("first", 4);
        // doo stays visible for 3 seconds before the game scene loads.
        yield return new WaitForSeconds(3f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
    }
}
